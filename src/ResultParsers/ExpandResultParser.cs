/*
 * Turns an expand reply into one ExpandResult per entry element under data, after BaseResultParser
 * has checked the envelope. An entry with an error element becomes an exception naming its short
 * URL, else its hash, else neither. Otherwise the short URL, hash, both hash forms and the long
 * URL are copied. Select makes the parsing lazy, so exceptions appear when the caller enumerates
 * the results.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    internal class ExpandResultParser : IResultParser<IEnumerable<ExpandResult>>
    {
        public IEnumerable<ExpandResult> Parse(string rawResult)
        {
            var baseParser = new BaseResultParser(rawResult, this);
            var dataElement = baseParser.GetDataElement();

            // Items here are entry elements, whereas the clicks parser reads clicks elements.
            var results = dataElement
                .Elements("entry")
                .Select(entryElement => ParseEntry(entryElement));

            return results;
        }

        private ExpandResult ParseEntry(XElement entryElement)
        {
            var errorElement = entryElement.Element("error");
            var shortUrlElement = entryElement.Element("short_url");
            var hashElement = entryElement.Element("hash");
            var globalHashElement = entryElement.Element("global_hash");
            var userHashElement = entryElement.Element("user_hash");
            var longUrlElement = entryElement.Element("long_url");

            if (errorElement != null)
            {
                if (shortUrlElement != null)
                {
                    throw ExceptionFactory.CreateFunctionErrorWithShortUrl(Function, shortUrlElement.Value, errorElement.Value);
                }
                if (hashElement != null)
                {
                    throw ExceptionFactory.CreateFunctionErrorWithHash(Function, hashElement.Value, errorElement.Value);
                }
                throw ExceptionFactory.CreateFunctionErrorWithMissingElements(Function, errorElement.Value);
            }

            // All values stay strings, and a missing short_url or hash leaves that property null.
            var expandResult = new ExpandResult
                                   {
                                       ShortUrl = shortUrlElement != null ? shortUrlElement.Value : null,
                                       Hash = hashElement != null ? hashElement.Value : null,
                                       GlobalHash = globalHashElement.Value,
                                       UserHash = userHashElement.Value,
                                       LongUrl = longUrlElement.Value
                                   };
            return expandResult;
        }

        public FunctionName Function
        {
            get { return FunctionName.Expand; }
        }
    }
}
