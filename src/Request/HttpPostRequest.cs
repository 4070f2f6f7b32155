/*
 * Sends the collected parameters as a form-encoded body. The parameter string is converted to
 * bytes with Encoding, which is UTF-8 by default, and ContentLength is set from the byte count.
 * The body is written while the request is created, before SendRequest asks for the response.
 */
using System.IO;
using System.Net;
using System.Text;

namespace Vallevan.Bitly.Net.Request
{
    internal class HttpPostRequest : HttpRequest
    {
        public HttpPostRequest()
        {
            Encoding = Encoding.UTF8;
            ContentType = "application/x-www-form-urlencoded";
        }

        public Encoding Encoding { get; set; }

        public string ContentType { get; set; }

        protected override WebRequest CreateRequest()
        {
            var parameterString = BuildParameterString();
            var parameterBytes = Encoding.GetBytes(parameterString);

            var result = WebRequest.Create(Url);

            result.ContentType = ContentType;
            result.Method = "POST";
            result.ContentLength = parameterBytes.Length;

            using (var requestStream = result.GetRequestStream())
            {
                requestStream.Write(parameterBytes, 0, parameterBytes.Length);
            }

            return result;
        }
    }
}
