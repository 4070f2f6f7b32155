/*
 * Holds either a hash or a short URL for a referrers lookup, never both. The private constructor
 * forces creation through CreateWithHash or CreateWithShortUrl. Each factory rejects null, empty
 * or validator-refused input and sets only its own field. CreateRequest then builds a GET request
 * from whichever field is non-empty.
 */
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net.Functions
{
    internal class ReferrersFunction : IFunction
    {
        /// <summary>
        /// These fields are not readonly because the factories set them through object initializers
        /// after the private constructor runs.
        /// </summary>
        private string hash;
        private string shortUrl;

        private ReferrersFunction() { }

        public static ReferrersFunction CreateWithHash(string hash, IValidator validator)
        {
            // Emptiness is checked before the validator, so a null or empty hash gives a
            // missing-argument error rather than an invalid-hash one.
            if(string.IsNullOrEmpty(hash))
            {
                throw ExceptionFactory.CreateMissingArgumentException("hash");
            }

            if (!validator.IsValidHash(hash))
            {
                throw ExceptionFactory.CreateInvalidHashException(hash);
            }

            return new ReferrersFunction
                       {
                           hash = hash
                       };
        }

        public static ReferrersFunction CreateWithShortUrl(string shortUrl, IValidator validator)
        {
            if (string.IsNullOrEmpty(shortUrl))
            {
                throw ExceptionFactory.CreateMissingArgumentException("shortUrl");
            }

            if (!validator.IsValidShortUrl(shortUrl))
            {
                throw ExceptionFactory.CreateInvalidShortUrlException(shortUrl);
            }

            return new ReferrersFunction
                       {
                           shortUrl = shortUrl
                       };
        }

        public FunctionName Function
        {
            get { return FunctionName.Referrers; }
        }

        public HttpRequest CreateRequest()
        {
            var result = new HttpGetRequest();

            // The factories set only one of the two fields, so exactly one parameter ends up in
            // the request.
            if (!string.IsNullOrEmpty(shortUrl))
            {
                result.AddParameter(ParameterNames.ShortUrl, shortUrl);
            }
            if(!string.IsNullOrEmpty(hash))
            {
                result.AddParameter(ParameterNames.Hash, hash);
            }

            return result;
        }
    }
}
