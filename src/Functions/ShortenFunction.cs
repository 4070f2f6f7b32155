/*
 * Validates a long URL, an optional domain and an optional x_login/x_apiKey pair, then builds a
 * GET request from them. The long URL is adjusted by ModifyQueryString before it is stored, so the
 * request carries the adjusted form. The domain is added only when it is non-empty, and the
 * credentials only when both halves are non-empty.
 */
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net.Functions
{
    internal class ShortenFunction : IFunction
    {
        private readonly string longUrl;
        private readonly string domain;
        private readonly string xLogin;
        private readonly string xApiKey;

        public ShortenFunction(string longUrl, string domain, string xLogin, string xApiKey, IValidator validator)
        {
            // The validator sees the URL as given; the adjustment happens only after the URL
            // passes.
            if(!validator.IsValidUrl(longUrl))
            {
                throw ExceptionFactory.CreateInvalidLongUrlException(longUrl);
            }

            this.longUrl = ModifyQueryString(longUrl);

            // allowEmpty is true: the domain is optional, and an empty one is not sent below.
            if (!validator.IsValidDomain(domain, true))
            {
                throw ExceptionFactory.CreateInvalidDomainException(domain);
            }

            this.domain = domain;

            if(!validator.IsValidXUser(xLogin, xApiKey))
            {
                throw ExceptionFactory.CreateInvalidXUserException(xLogin, xApiKey);
            }

            this.xLogin = xLogin;
            this.xApiKey = xApiKey;
        }

        private static string ModifyQueryString(string longUrl)
        {
            // Only a query that follows the host directly gets a slash before it; a path stays as given.
            var start = longUrl.IndexOf("://") + 3;
            // The URL validator requires a scheme followed by "://", so start points at the host.
            // If no '/', '?' or '#' follows the host, end is -1 and the URL is kept as it is.
            var end = longUrl.IndexOfAny(new[] { '/', '?', '#' }, start);
            return end >= 0 && longUrl[end] == '?' ? longUrl.Insert(end, "/") : longUrl;
        }

        public FunctionName Function
        {
            get { return FunctionName.Shorten; }
        }

        public HttpRequest CreateRequest()
        {
            var result = new HttpGetRequest();

            result.AddParameter(ParameterNames.LongUrl, longUrl);
            if (!string.IsNullOrEmpty(domain))
            {
                result.AddParameter(ParameterNames.Domain, domain);
            }
            // Credentials go only as a pair, so with one half empty neither is added.
            if (!string.IsNullOrEmpty(xLogin) && !string.IsNullOrEmpty(xApiKey))
            {
                result.AddParameter(ParameterNames.XLogin, xLogin);
                result.AddParameter(ParameterNames.XApiKey, xApiKey);
            }

            return result;
        }
    }
}
