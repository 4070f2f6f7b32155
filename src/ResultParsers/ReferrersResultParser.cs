/*
 * Turns a referrers reply into a single ReferrersResult. Its identifying fields come from the data
 * element itself, and its Referrers sequence comes from the referrers children. An error element
 * on data is raised as an exception naming the short URL, else the hash, else neither. Each
 * referrers child must name a referrer or a referrer_app, and it must carry clicks. The stats are
 * built lazily, so their checks run only when Referrers is enumerated.
 */
using System.Linq;
using System.Xml.Linq;
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    internal class ReferrersResultParser : IResultParser<ReferrersResult>
    {
        public ReferrersResult Parse(string rawResult)
        {
            var baseParser = new BaseResultParser(rawResult, this);
            var dataElement = baseParser.GetDataElement();

            // ParseEntry runs before the referrers query is built, so an error in the reply throws
            // from Parse itself rather than later.
            var result = ParseEntry(dataElement, rawResult);

            // Select is deferred, so each enumeration of Referrers re-reads the elements and
            // builds new ReferrerStats objects.
            result.Referrers = dataElement
                .Elements("referrers")
                .Select(entryElement => ParseStatEntry(entryElement, rawResult));

            return result;
        }

        private ReferrersResult ParseEntry(XElement entryElement, string rawResult)
        {
            var errorElement = entryElement.Element("error");
            var shortUrlElement = entryElement.Element("short_url");
            var hashElement = entryElement.Element("hash");
            var globalHashElement = entryElement.Element("global_hash");
            var userHashElement = entryElement.Element("user_hash");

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

            var referrersResult = new ReferrersResult
                                    {
                                        ShortUrl = shortUrlElement != null ? shortUrlElement.Value : null,
                                        Hash = hashElement != null ? hashElement.Value : null,
                                        GlobalHash = globalHashElement.Value,
                                        UserHash = userHashElement.Value,
                                    };
            return referrersResult;
        }

        private ReferrerStats ParseStatEntry(XContainer entryElement, string rawResult)
        {
            var referrerElement = entryElement.Element("referrer");
            var referrerAppElement = entryElement.Element("referrer_app");

            // One of the two is enough, e.g. an entry with only referrer_app keeps Referrer null.
            if (referrerElement == null && referrerAppElement == null)
            {
                throw ExceptionFactory.CreateMultipleElementsNotFoundException(Function, new[] { "referrer", "referrer_app" }, rawResult);
            }

            var clicksElement = entryElement.Element("clicks");
            // url is optional and left null when absent, while clicks is parsed with int.Parse.
            var urlElement = entryElement.Element("url");

            var referrerStats = new ReferrerStats
                                    {
                                        Referrer = referrerElement != null ? referrerElement.Value : null,
                                        ReferrerApp = referrerAppElement != null ? referrerAppElement.Value : null,
                                        Clicks = int.Parse(clicksElement.Value),
                                        Url = urlElement != null ? urlElement.Value : null
                                    };

            return referrerStats;
        }

        public FunctionName Function
        {
            get { return FunctionName.Referrers; }
        }
    }
}
