/*
 * Turns a clicks reply into one ClicksResult per clicks element under data, after BaseResultParser
 * has checked the envelope. An entry that carries an error is raised as an exception naming its
 * short URL or hash when present. An entry without an error must carry global_clicks and
 * user_clicks counts. Select produces the results lazily, so entries are parsed, and their
 * exceptions thrown, only when the caller enumerates the sequence, and again on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    internal class ClicksResultParser : IResultParser<IEnumerable<ClicksResult>>
    {
        public IEnumerable<ClicksResult> Parse(string rawResult)
        {
            var baseParser = new BaseResultParser(rawResult, this);
            var dataElement = baseParser.GetDataElement();

            // Because the query is deferred, Parse returns normally even when entries hold errors;
            // those surface during enumeration.
            var results = dataElement
                .Elements("clicks")
                .Select(entryElement => ParseEntry(entryElement, rawResult));

            return results;
        }

        private ClicksResult ParseEntry(XContainer entryElement, string rawResult)
        {
            var errorElement = entryElement.Element("error");
            var shortUrlElement = entryElement.Element("short_url");
            var hashElement = entryElement.Element("hash");
            var globalHashElement = entryElement.Element("global_hash");
            var userHashElement = entryElement.Element("user_hash");

            // The short URL is preferred over the hash when choosing which identifier the error
            // names; with neither, only the error text is reported.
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

            var globalClicksElement = entryElement.Element("global_clicks");
            var userClicksElement = entryElement.Element("user_clicks");

            // These checks run only for entries without an error element.
            if (globalClicksElement == null)
            {
                throw ExceptionFactory.CreateElementNotFoundException(Function, "global_clicks", rawResult);
            }
            if (userClicksElement == null)
            {
                throw ExceptionFactory.CreateElementNotFoundException(Function, "user_clicks", rawResult);
            }

            var clicksResult = new ClicksResult
                                    {
                                        ShortUrl = shortUrlElement != null ? shortUrlElement.Value : null,
                                        Hash = hashElement != null ? hashElement.Value : null,
                                        GlobalHash = globalHashElement.Value,
                                        UserHash = userHashElement.Value,
                                        GlobalClicks = int.Parse(globalClicksElement.Value),
                                        UserClicks = int.Parse(userClicksElement.Value)
                                    };
            return clicksResult;
        }

        public FunctionName Function
        {
            get { return FunctionName.Clicks; }
        }
    }
}
