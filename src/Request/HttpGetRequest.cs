/*
 * Sends the collected parameters as a query string appended to Url after a "?". It uses the GET
 * method and has no request body.
 */
using System.IO;
using System.Net;

namespace Vallevan.Bitly.Net.Request
{
    internal class HttpGetRequest : HttpRequest
    {
        protected override WebRequest CreateRequest()
        {
            var parameterString = BuildParameterString();

            var result = WebRequest.Create(Url + "?" + parameterString);

            result.Method = "GET";

            return result;
        }
    }
}
