/*
 * Base for functions that take short URLs and hashes together. The constructor treats a null list
 * as empty, requires at least one entry across both lists, limits each list to
 * BitlyClient.MaximumParameters separately, and validates every entry. CreateRequest asks the
 * subclass for an empty request and appends all shortUrl pairs first, then all hash pairs.
 */
using System.Collections.Generic;
using System.Linq;
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net.Functions
{
    internal abstract class MultipleParametersFunction : IFunction
    {
        private readonly IEnumerable<string> hashes;
        private readonly IEnumerable<string> shortUrls;

        protected MultipleParametersFunction(IEnumerable<string> shortUrls, IEnumerable<string> hashes, IValidator validator)
        {
            // Replacing null with an empty array lets a caller pass only one of the two lists,
            // e.g. a null shortUrls with two hashes is accepted.
            shortUrls = shortUrls ?? new string[] {};
            hashes = hashes ?? new string[] {};

            // Only the case where both lists are empty is rejected here; one empty list is fine.
            if (!shortUrls.Any() && !hashes.Any())
            {
                throw ExceptionFactory.CreateEmptyMultipleEnumerationException();
            }

            // The limit applies to each list on its own, so MaximumParameters short URLs plus
            // MaximumParameters hashes still pass.
            ValidateCount(shortUrls, "shortUrls");
            ValidateCount(hashes, "hashes");

            // The fields are assigned before the per-entry checks, but an exception below still
            // aborts construction, so no instance is returned.
            this.shortUrls = shortUrls;
            this.hashes = hashes;

            foreach (var shortUrl in shortUrls)
            {
                if(!validator.IsValidShortUrl(shortUrl))
                {
                    throw ExceptionFactory.CreateInvalidShortUrlException(shortUrl);
                }
            }

            foreach (var hash in hashes)
            {
                if (!validator.IsValidHash(hash))
                {
                    throw ExceptionFactory.CreateInvalidHashException(hash);
                }
            }
        }

        private static void ValidateCount(IEnumerable<string> parameters, string parameterName)
        {
            var numberOfParameters = parameters.Count();
            if(numberOfParameters > BitlyClient.MaximumParameters)
            {
                throw ExceptionFactory.CreateEnumerationTooManyElementsException(parameterName, numberOfParameters);
            }
        }

        /// <summary>
        /// Yields the same pairs in the same order that CreateRequest adds them, lazily and anew on
        /// each enumeration.
        /// </summary>
        protected IEnumerable<KeyValuePair<string, string>> GetParameters()
        {
            foreach (var shortUrl in shortUrls)
            {
                yield return new KeyValuePair<string, string>(ParameterNames.ShortUrl, shortUrl);
            }

            foreach (var hash in hashes)
            {
                yield return new KeyValuePair<string, string>(ParameterNames.Hash, hash);
            }
        }

        public HttpRequest CreateRequest()
        {
            // The subclass chooses the HTTP method; ClicksFunction returns a GET request.
            var result = CreateRequestWithoutParameters();

            foreach (var url in shortUrls)
            {
                result.AddParameter(ParameterNames.ShortUrl, url);
            }
            foreach (var hash in hashes)
            {
                result.AddParameter(ParameterNames.Hash, hash);
            }
            
            return result;
        }

        public abstract FunctionName Function { get; }
        /// <summary>
        /// Called first by CreateRequest, and any parameters the returned request already holds
        /// stay ahead of the shortUrl and hash pairs.
        /// </summary>
        protected abstract HttpRequest CreateRequestWithoutParameters();
    }
}
