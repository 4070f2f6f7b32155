/*
 * Builds, without throwing, the exceptions the library raises, so call sites write throw followed
 * by one of these methods. Methods for bad input return ArgumentException and are used while
 * checking arguments before any request. Methods that take a FunctionName return
 * BitlyResultException for problems found in the API's response, with that function's name in the
 * message. Messages embed the offending value and, for response errors, the API's error text or
 * the raw XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Vallevan.Bitly.Net.Exceptions
{
    class ExceptionFactory
    {
        public static Exception CreateInvalidShortUrlException(string shortUrl)
        {
            return new ArgumentException(String.Format(
                "shortUrl \"{0}\" is not a valid bit.ly URL (Did you forget the starting protocol, e.g. http:// ?).", shortUrl));
        }

        public static Exception CreateInvalidLongUrlException(string longUrl)
        {
            return new ArgumentException(String.Format(
                "longUrl \"{0}\" is not a valid URL (Did you forget the starting protocol, e.g. http:// ?).", longUrl));
        }

        public static Exception CreateInvalidDomainException(string domain)
        {
            return new ArgumentException(String.Format(
                "Invalid domain \"{0}\", the domain length cannot exceed {1} characters.", domain, BitlyClient.MaximumParameters));
        }

        public static Exception CreateInvalidHashException(string hash)
        {
            return new ArgumentException(String.Format(
                "hash \"{0}\" is not a valid bit.ly hash (Did it perhaps include spaces ?).", hash));
        }

        public static Exception CreateEmptyEnumerationException(string parameterName)
        {
            return new ArgumentException(String.Format(
                "{0} sequence contains no elements.", parameterName));
        }

        /// <summary>
        /// elementCount is the actual count received and the limit shown is MaximumParameters, e.g.
        /// 20 elements gives a message saying 20 but no more than 15.
        /// </summary>
        public static Exception CreateEnumerationTooManyElementsException(string parameterName, int elementCount)
        {
            return new ArgumentException(String.Format(
                "{0} sequence contains too many elements ({1}). " + 
                "It cannot contain more than {2} elements.", 
                parameterName, elementCount, BitlyClient.MaximumParameters));
        }

        /// <summary>
        /// Pairs with Validator.IsValidXUser, which passes only when both values are empty or both
        /// are non-empty.
        /// </summary>
        public static Exception CreateInvalidXUserException(string xLogin, string xApiKey)
        {
            return new ArgumentException(String.Format(
                "xLogin and xApiKey must either both be empty, or both be non-empty. " + 
                "xLogin: \"{0}\", xApiKey: \"{1}\"", xLogin, xApiKey));
        }

        public static Exception CreateMissingArgumentException(string argumentName)
        {
            return new ArgumentException(String.Format(
                "{0} cannot be null or empty!", argumentName));
        }

        /// <summary>
        /// statusCode and statusText arrive as strings and are shown as the code followed by the
        /// text in parentheses.
        /// </summary>
        public static Exception CreateHttpErrorException(FunctionName function, string statusCode, string statusText)
        {
            return new BitlyResultException(function, 
                String.Format("HTTP status code was: {0} ({1})", statusCode, statusText));
        }

        public static Exception CreateFunctionErrorWithShortUrl(FunctionName function, string shortUrl, string errorMessage)
        {
            return new BitlyResultException(function,
                String.Format("Error occurred called with shortUrl \"{0}\". The error was: {1}", 
                    shortUrl, errorMessage));
        }

        public static Exception CreateFunctionErrorWithHash(FunctionName function, string hash, string errorMessage)
        {
            return new BitlyResultException(function,
                String.Format("Error occurred called with hash \"{0}\". The error was: {1}",
                    hash, errorMessage));
        }

        internal static Exception CreateFunctionErrorWithLongUrl(FunctionName function, string longUrl, string errorMessage)
        {
            return new BitlyResultException(function,
                String.Format("Error occurred called with long url \"{0}\". The error was: {1}",
                    longUrl, errorMessage));
        }

        /// <summary>
        /// Used by the parsers when an entry holds an error element but none of the identifiers
        /// they look for: short_url or hash for Info, url for Lookup.
        /// </summary>
        internal static Exception CreateFunctionErrorWithMissingElements(FunctionName function, string errorMessage)
        {
            return new BitlyResultException(function,
                String.Format("Error occurred and neither shortUrl, hash or url element was in the result XML. The error was: {0}", 
                    errorMessage));
        }

        internal static Exception CreateEmptyMultipleEnumerationException()
        {
            return new ArgumentException("Both shortUrls and hashes are empty");
        }

        /// <summary>
        /// xml is the whole raw response that the parsers pass in, so the message can be long.
        /// </summary>
        internal static Exception CreateElementNotFoundException(FunctionName function, string element, string xml)
        {
            return new BitlyResultException(function, 
                String.Format("Element \"{0}\" not found in the result XML: {1}", element, xml));
        }

        /// <summary>
        /// Joins the missing element names with commas, e.g. url and hash become "url, hash".
        /// </summary>
        internal static Exception CreateMultipleElementsNotFoundException(FunctionName function, IEnumerable<string> elements, string xml)
        {
            var elementNames = string.Join(", ", elements.ToArray());
            return new BitlyResultException(function,
                String.Format("Elements \"{0}\" not found in the result XML: {1}", elementNames, xml));
        }
    }
}
