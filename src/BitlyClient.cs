/*
 * Provides the public entry points for calling the bit.ly API with one account's login and API
 * key. Each public method wraps its inputs in a function object, passes it to SendRequest, and
 * hands the raw response text to the matching result parser. SendRequest builds the URL from the
 * function's name and appends the format, login and API key parameters, so every call carries the
 * client's credentials. Single-item methods reuse the multi-item paths with a one-element array
 * and take the first parsed result. The one Validator instance is shared by all function objects
 * the client creates that take one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Functions;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.ResultParsers;
using Vallevan.Bitly.Net.Results;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net
{
    public class BitlyClient
    {
        /// <summary>
        /// Upper bound on sequence sizes, also read by ExceptionFactory when it builds argument
        /// error messages.
        /// </summary>
        public const int MaximumParameters = 15;

        /// <summary>
        /// The account's credentials, fixed at construction and added to every request by
        /// AddLoginParameters.
        /// </summary>
        private readonly string login;
        private readonly string apiKey;

        /// <summary>
        /// Created once in the constructor and passed to every function object that accepts a
        /// validator, so those input checks share the same rules.
        /// </summary>
        readonly IValidator validator;

        /// <summary>
        /// Checks login before apiKey, so when both are null or empty the ArgumentException names
        /// login. No request is made here; the credentials are first used on the first API call.
        /// </summary>
        public BitlyClient(string login, string apiKey)
        {
            if (string.IsNullOrEmpty(login))
                throw ExceptionFactory.CreateMissingArgumentException("login");
            this.login = login;

            if (string.IsNullOrEmpty(apiKey))
                throw ExceptionFactory.CreateMissingArgumentException("apiKey");
            this.apiKey = apiKey;

            validator = new Validator();

        }

        public ShortenResult Shorten(string longUrl)
        {
            return Shorten(longUrl, null, null, null);
        }

        public ShortenResult Shorten(string longUrl, string domain)
        {
            return Shorten(longUrl, domain, null, null);
        }
        
        public ShortenResult Shorten(string longUrl, string xLogin, string xApiKey)
        {
            return Shorten(longUrl, null, xLogin, xApiKey);
        }
        
        /// <summary>
        /// The other Shorten overloads land here with null for the parts they omit. The function
        /// object is built, and given the validator, before SendRequest runs, so nothing is sent
        /// until construction succeeds.
        /// </summary>
        public ShortenResult Shorten(string longUrl, string domain, string xLogin, string xApiKey)
        {
            var function = new ShortenFunction(longUrl, domain, xLogin, xApiKey, validator);

            var rawResult = SendRequest(function);
            
            var parser = new ShortenResultParser();
            return parser.Parse(rawResult);
        }

        /// <summary>
        /// Wraps the single URL in a one-element array with null for hashes and reuses the
        /// multi-item path; First returns the first parsed entry and throws
        /// InvalidOperationException if the parser yields none.
        /// </summary>
        public ExpandResult ExpandShortUrl(string shortUrl)
        {
            var function = new ExpandFunction(new[] {shortUrl}, null, validator);

            return ExpandMultiple(function).First();
        }

        /// <summary>
        /// Same as ExpandShortUrl, but the value goes in the hashes slot and shortUrls is null.
        /// </summary>
        public ExpandResult ExpandHash(string hash)
        {
            var function = new ExpandFunction(null, new[] { hash }, validator);

            return ExpandMultiple(function).First();
        }

        /// <summary>
        /// Sends one request covering all given short URLs and hashes together; the single-item
        /// methods show that null is passed for an unused sequence.
        /// </summary>
        public IEnumerable<ExpandResult> ExpandMultiple(IEnumerable<string> shortUrls, IEnumerable<string> hashes)
        {
            var function = new ExpandFunction(shortUrls, hashes, validator);
            return ExpandMultiple(function);
        }

        /// <summary>
        /// Shared by the public expand methods: one request, then ExpandResultParser turns the raw
        /// text into results.
        /// </summary>
        private IEnumerable<ExpandResult> ExpandMultiple(ExpandFunction function)
        {
            var rawResult = SendRequest(function);

            var parser = new ExpandResultParser();
            return parser.Parse(rawResult);
        }

        /// <summary>
        /// Checks another account's credentials, which are sent as extra parameters while
        /// SendRequest still adds the client's own login and API key.
        /// </summary>
        public ValidateResult Validate(string xLogin, string xApiKey)
        {
            var function = new ValidateFunction(xLogin, xApiKey, validator);

            var rawResult = SendRequest(function);
            
            var parser = new ValidateResultParser();
            return parser.Parse(rawResult);
        }

        public ClicksResult ClicksByHash(string hash)
        {
            var function = new ClicksFunction(null, new[] {hash}, validator);
            return ClicksSingle(function);
        }

        public ClicksResult ClicksByShortUrl(string shortUrl)
        {
            var function = new ClicksFunction(new[] {shortUrl}, null, validator);
            return ClicksSingle(function);
        }

        public IEnumerable<ClicksResult> ClicksMultiple(IEnumerable<string> shortUrls, IEnumerable<string> hashes)
        {
            var function = new ClicksFunction(shortUrls, hashes, validator);
            return ClicksMultiple(function);
        }

        /// <summary>
        /// Takes the first result of a one-element request, with the same First behavior as
        /// ExpandShortUrl.
        /// </summary>
        private ClicksResult ClicksSingle(ClicksFunction function)
        {
            return ClicksMultiple(function).First();
        }

        private IEnumerable<ClicksResult> ClicksMultiple(ClicksFunction function)
        {
            var rawResult = SendRequest(function);

            var parser = new ClicksResultParser();
            return parser.Parse(rawResult);
        }

        /// <summary>
        /// Checks whether the given domain is a pro domain
        /// </summary>
        /// <param name="domain">A custom short domain, e.g 'bit.ly', 'j.mp'</param>
        /// <returns>Information whether the domain is a pro domain</returns>
        public ProDomainResult IsProDomain(string domain)
        {
            // ProDomainFunction rejects an empty or invalid domain in its constructor, so an
            // ArgumentException is thrown before any request is sent.
            var function = new ProDomainFunction(domain, validator);

            var rawResult = SendRequest(function);

            var parser = new ProDomainResultParser();
            return parser.Parse(rawResult);
        }

        public LookupResult Lookup(string longUrl)
        {
            // Uses the multi-URL path with one element and returns the first parsed result.
            var function = new LookupFunction(new[] {longUrl}, validator);
            return Lookup(function).First();
        }

        /// <summary>
        /// Looks up the short URLs of the given long URLs
        /// </summary>
        /// <param name="longUrls">A collection containing the long URLs</param>
        /// <returns>The lookup result for each long URL</returns>
        public IEnumerable<LookupResult> Lookup(IEnumerable<string> longUrls)
        {
            var function = new LookupFunction(longUrls, validator);
            return Lookup(function);
        }

        /// <summary>
        /// The returned sequence is LookupResultParser's deferred query, so per-entry errors are
        /// thrown while the caller enumerates, not by this call.
        /// </summary>
        private IEnumerable<LookupResult> Lookup(LookupFunction function)
        {
            var rawResult = SendRequest(function);

            var parser = new LookupResultParser();
            return parser.Parse(rawResult);
        }

        /// <summary>
        /// Authenticates a user and returns an API key, or indications whether the user could be authenticated or not
        /// </summary>
        /// <param name="login">Bit.ly username</param>
        /// <param name="password">Bit.ly password</param>
        /// <returns>Information about the api key and if the user was authenticated or not</returns>
        public AuthenticateResult Authenticate(string login, string password)
        {
            // No IValidator is passed here, unlike the other functions; AuthenticateFunction
            // checks its own input.
            var function = new AuthenticateFunction(login, password);

            var rawResult = SendRequest(function);

            var parser = new AuthenticateResultParser();
            return parser.Parse(rawResult);
        }

        public InfoResult InfoByHash(string hash)
        {
            var function = new InfoFunction(null, new[] { hash }, validator);
            return InfoSingle(function);
        }

        public InfoResult InfoByShortUrl(string shortUrl)
        {
            var function = new InfoFunction(new[] { shortUrl }, null, validator);
            return InfoSingle(function);
        }

        public IEnumerable<InfoResult> InfoMultiple(IEnumerable<string> shortUrls, IEnumerable<string> hashes)
        {
            var function = new InfoFunction(shortUrls, hashes, validator);
            return InfoMultiple(function);
        }

        /// <summary>
        /// Because InfoResultParser returns a deferred query, First parses only the first entry,
        /// and that entry's exceptions surface here.
        /// </summary>
        private InfoResult InfoSingle(InfoFunction function)
        {
            return InfoMultiple(function).First();
        }

        /// <summary>
        /// Returns InfoResultParser's deferred query; entries are parsed, and their error
        /// exceptions thrown, only when the caller enumerates the result.
        /// </summary>
        private IEnumerable<InfoResult> InfoMultiple(InfoFunction function)
        {
            var rawResult = SendRequest(function);

            var parser = new InfoResultParser();
            return parser.Parse(rawResult);
        }

        public ReferrersResult ReferrersHash(string hash)
        {
            // Uses the factory that fills only the hash input, unlike the array-based constructors
            // of the other multi-value functions.
            var function = ReferrersFunction.CreateWithHash(hash, validator);

            return Referrers(function);
        }

        public ReferrersResult ReferrersShortUrl(string shortUrl)
        {
            var function = ReferrersFunction.CreateWithShortUrl(shortUrl, validator);

            return Referrers(function);
        }
        
        private ReferrersResult Referrers(ReferrersFunction function)
        {
            var rawResult = SendRequest(function);

            var parser = new ReferrersResultParser();
            return parser.Parse(rawResult);
        }

        private string SendRequest(IFunction function)
        {
            // Order matters: the function first builds the request with its own parameters, then
            // this method sets the URL and appends format, login and API key.
            var request = function.CreateRequest();

            // The base address comes from the BITLY_API_URL environment variable, read on every
            // call, with the built-in default used when it is unset; the path is the lower-cased
            // enum name, e.g. FunctionName.ProDomain becomes prodomain.
            request.Url = (Environment.GetEnvironmentVariable("BITLY_API_URL") ?? "https://api.bit.ly/v3/") + function.Function.ToString().ToLower();

            AddLoginParameters(request);

            return request.SendRequest();
        }

        private void AddLoginParameters(HttpRequest request)
        {
            // Asks for an XML response, which the result parsers read as XML; login and apiKey
            // here are the client's own values, not any per-call credentials.
            request.AddParameter(ParameterNames.Format, "xml");
            request.AddParameter(ParameterNames.Login, login);
            request.AddParameter(ParameterNames.ApiKey, apiKey);
        }
    }
}
