/*
 * Turns the raw XML of a lookup call into one LookupResult per lookup element under the data
 * element, as a deferred query that parses each entry only when enumerated. An entry with an error
 * element throws a BitlyResultException naming its url when present. Otherwise url, short_url and
 * global_hash are all required, and the first missing one, checked in that order, is named in the
 * exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    class LookupResultParser : IResultParser<IEnumerable<LookupResult>>
    {
        public IEnumerable<LookupResult> Parse(string rawResult)
        {
            var baseParser = new BaseResultParser(rawResult, this);
            var dataElement = baseParser.GetDataElement();

            var lookupResults   = from entryElement in dataElement.Elements("lookup")
                                  select ParseEntry(entryElement, rawResult);      
                                
            return lookupResults;
        }

        /// <summary>
        /// rawResult is carried only for the text of missing-element exceptions.
        /// </summary>
        private LookupResult ParseEntry(XElement entryElement, string rawResult)
        {
            var errorElement = entryElement.Element("error");
            var longUrlElement = entryElement.Element("url");

            // Errors are checked before required elements, so an error entry without url still
            // reports the API's error text rather than a missing-element message.
            if (errorElement != null)
            {
                if (longUrlElement != null)
                    throw ExceptionFactory.CreateFunctionErrorWithLongUrl(Function, longUrlElement.Value, errorElement.Value);
                throw ExceptionFactory.CreateFunctionErrorWithMissingElements(Function, errorElement.Value);
            }

            if (longUrlElement == null)
                throw ExceptionFactory.CreateElementNotFoundException(Function, "url", rawResult);

            var shortUrlElement = entryElement.Element("short_url");
            var globalHashElement = entryElement.Element("global_hash");
            if (shortUrlElement == null)
                throw ExceptionFactory.CreateElementNotFoundException(Function, "short_url", rawResult);
            if (globalHashElement == null)
                throw ExceptionFactory.CreateElementNotFoundException(Function, "global_hash", rawResult);

            var lookupResult = new LookupResult()
            {
                GlobalHash = globalHashElement.Value,
                ShortUrl = shortUrlElement.Value,
                Url = longUrlElement.Value,
            };
            return lookupResult;
        }

        public FunctionName Function
        {
            get { return FunctionName.Lookup; }
        }
    }
}
