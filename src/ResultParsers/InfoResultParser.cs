/*
 * Turns the raw XML of an info call into one InfoResult per info element under the data element.
 * Parse returns a deferred query, so each entry is parsed, and any exception thrown, only when the
 * caller enumerates. An entry with an error element raises a BitlyResultException that names the
 * short URL if present, else the hash, else neither. Otherwise title and created_by are required.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    class InfoResultParser : IResultParser<IEnumerable<InfoResult>>
    {
        public IEnumerable<InfoResult> Parse(string rawResult)
        {
            var baseParser = new BaseResultParser(rawResult, this);
            var dataElement = baseParser.GetDataElement();

            var infoResults = from entryElement in dataElement.Elements("info")
                              select ParseEntry(entryElement, rawResult);

            return infoResults;
        }

        /// <summary>
        /// rawResult is passed along only so missing-element messages can include the whole
        /// response.
        /// </summary>
        private InfoResult ParseEntry(XContainer entryElement, string rawResult)
        {
            var errorElement = entryElement.Element("error");
            var shortUrlElement = entryElement.Element("short_url");
            var hashElement = entryElement.Element("hash");
            var globalHashElement = entryElement.Element("global_hash");
            var userHashElement = entryElement.Element("user_hash");
            // Identifier precedence for errors: an entry holding both short_url and hash is
            // reported by its short URL.
            if (errorElement != null)
            {
                if (shortUrlElement != null)
                    throw ExceptionFactory.CreateFunctionErrorWithShortUrl(Function, shortUrlElement.Value, errorElement.Value);
                if (hashElement != null)
                    throw ExceptionFactory.CreateFunctionErrorWithHash(Function, hashElement.Value, errorElement.Value);
                throw ExceptionFactory.CreateFunctionErrorWithMissingElements(Function, errorElement.Value);
            }

            var titleElement = entryElement.Element("title");
            var createdByElement = entryElement.Element("created_by");

            if (titleElement == null)
                throw ExceptionFactory.CreateElementNotFoundException(Function, "title", rawResult);

            if (createdByElement == null)
                throw ExceptionFactory.CreateElementNotFoundException(Function, "created_by", rawResult);

            // ShortUrl and Hash become null when their element is absent from the entry.
            return new InfoResult
                       {
                           ShortUrl = shortUrlElement != null ? shortUrlElement.Value : null,
                           Hash = hashElement != null ? hashElement.Value : null,

                           GlobalHash = globalHashElement.Value,
                           UserHash = userHashElement.Value,

                           Title = titleElement.Value,
                           CreatedBy = createdByElement.Value,
                       };
        }

        public FunctionName Function
        {
            get { return FunctionName.Info; }
        }
    }
}
