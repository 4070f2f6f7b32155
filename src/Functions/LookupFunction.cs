/*
 * Checks a list of long URLs and turns them into a GET request with one url parameter per entry,
 * in input order. The constructor rejects an empty list, a list longer than
 * BitlyClient.MaximumParameters, or any entry the validator refuses.
 */
using System.Collections.Generic;
using System.Linq;
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net.Functions
{
    internal class LookupFunction : IFunction
    {
        private readonly IEnumerable<string> longUrls;

        public LookupFunction(IEnumerable<string> longUrls, IValidator validator)
        {
            if (!longUrls.Any())
            {
                throw ExceptionFactory.CreateEmptyEnumerationException("longUrls");
            }

            // The stored enumerable is enumerated again here, in the loop below and in
            // CreateRequest, so a lazily generated sequence is re-evaluated each time.
            var numberOfLongUrls = longUrls.Count();
            if (numberOfLongUrls > BitlyClient.MaximumParameters)
            {
                throw ExceptionFactory.CreateEnumerationTooManyElementsException("longUrls", numberOfLongUrls);
            }


            // Validation stops at the first URL the validator refuses, and that URL is named in
            // the exception.
            foreach (var longUrl in longUrls)
            {
                if (!validator.IsValidUrl(longUrl))
                {
                    throw ExceptionFactory.CreateInvalidLongUrlException(longUrl);
                }
            }

            this.longUrls = longUrls;
        }

        public FunctionName Function
        {
            get { return FunctionName.Lookup; }
        }

        public HttpRequest CreateRequest()
        {
            var result = new HttpGetRequest();

            // Each URL becomes its own pair rather than a joined list, so two URLs give
            // url=a&url=b once encoded.
            foreach (var longUrl in longUrls)
            {
                result.AddParameter(ParameterNames.Url, longUrl);
            }

            return result;
        }
    }
}
