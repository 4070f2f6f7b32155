/*
 * Base for outgoing requests. Parameters are collected as ordered key/value pairs, and subclasses
 * turn them into a WebRequest. SendRequest checks Url, creates that request and returns the whole
 * response body as one string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Vallevan.Bitly.Net.Request
{
    internal abstract class HttpRequest
    {
        private readonly IList<KeyValuePair<string, string>> parameters;

        protected HttpRequest()
        {
            parameters = new List<KeyValuePair<string, string>>();
        }

        public string Url { get; set; }

        public string SendRequest()
        {
            // Url must be assigned beforehand; none of the request classes set it themselves.
            if (string.IsNullOrEmpty(Url))
            {
                throw new InvalidOperationException("Cannot send request before Url has been set. It's currently null or empty.");
            }

            var request = CreateRequest();

            using (var response = request.GetResponse())
            {
                using (var responseStream = response.GetResponseStream())
                {
                    using (var streamReader = new StreamReader(responseStream))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }
        }

        protected abstract WebRequest CreateRequest();

        /// <summary>
        /// Duplicate keys are kept as separate pairs, which is how repeated url, shortUrl and hash
        /// parameters are sent.
        /// </summary>
        public void AddParameter(string key, string value)
        {
            parameters.Add(new KeyValuePair<string, string>(key, value));
        }

        protected string BuildParameterString()
        {
            var parameterStrings = new StringBuilder();

            foreach (var parameter in parameters)
            {
                // Each pair gets a leading "&", and both key and value are URL-encoded, e.g.
                // ("url", "a b") becomes "&url=a+b".
                parameterStrings.Append("&" + HttpUtility.UrlEncode(parameter.Key) + "=" + HttpUtility.UrlEncode(parameter.Value));
            }

            // Drops the leading "&" of the first pair. At least one parameter must have been
            // added, since removing a character from an empty builder throws
            // ArgumentOutOfRangeException.
            parameterStrings.Remove(0, 1);

            return parameterStrings.ToString();
        }
    }
}
