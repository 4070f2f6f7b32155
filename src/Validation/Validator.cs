/*
 * Implements the input checks by delegating to small single-purpose validators, created fresh on
 * each call, plus plain null-or-empty tests for credentials.
 */
using System;
using Vallevan.Bitly.Net.Validation.Validators;

namespace Vallevan.Bitly.Net.Validation
{
    class Validator : IValidator
    {
        public bool IsValidUrl(string url)
        {
            var urlValidator = new UrlValidator();
            return urlValidator.IsValid(url);
        }

        /// <summary>
        /// The URL check runs first so UriBuilder only sees text UrlValidator accepted; then only
        /// the host is checked as a domain, so the path or query plays no part.
        /// </summary>
        public bool IsValidShortUrl(string shortUrl)
        {
            if ( ! IsValidUrl(shortUrl))
                return false;
            var uri = new UriBuilder(shortUrl);
            var validator = new DomainValidator();
            return validator.IsValid(uri.Host);
        }

        public bool IsValidHash(string hash)
        {
            var validator = new HashValidator();
            return validator.IsValid(hash);
        }

        public bool IsValidDomain(string domain, bool allowEmpty)
        {
            if (allowEmpty && String.IsNullOrEmpty(domain))
                return true;
            var validator = new DomainValidator();
            return validator.IsValid(domain);
        }

        /// <summary>
        /// True when both are empty or both are set, e.g. a login with a null key gives false.
        /// </summary>
        public bool IsValidXUser(string login, string apiKey)
        {
            return String.IsNullOrEmpty(login) == String.IsNullOrEmpty(apiKey);
        }

        public bool IsValidLogin(string login)
        {
            return ! String.IsNullOrEmpty(login);
        }

        public bool IsValidApiKey(string apiKey)
        {
            return ! String.IsNullOrEmpty(apiKey);
        }
    }
}
