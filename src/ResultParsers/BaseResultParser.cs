/*
 * Parses a raw XML reply and checks its envelope. It requires a response root with status_code and
 * status_txt children, and status_code must be exactly "200". Otherwise it throws an exception
 * naming the calling parser's function. Only after these checks can GetDataElement hand the data
 * element to the specific parser.
 */
using System.Xml.Linq;
using Vallevan.Bitly.Net.Exceptions;

namespace Vallevan.Bitly.Net.ResultParsers
{
    internal sealed class BaseResultParser
    {
        private readonly XElement responseElement;
        private readonly FunctionName function;

        public BaseResultParser(string rawResult, IResultParser parser)
        {
            // The function is read first so that every exception below can name it.
            function = parser.Function;

            var document = XDocument.Parse(rawResult);
            responseElement = document.Element("response");
            if(responseElement == null)
            {
                throw ExceptionFactory.CreateElementNotFoundException(function, "response", rawResult);
            }

            var statusCodeElement = responseElement.Element("status_code");
            var statusTextElement = responseElement.Element("status_txt");

            if(statusCodeElement == null)
            {
                throw ExceptionFactory.CreateElementNotFoundException(function, "status_code", rawResult);
            }
            if (statusTextElement == null)
            {
                throw ExceptionFactory.CreateElementNotFoundException(function, "status_txt", rawResult);
            }

            ValidateStatusCode(statusCodeElement.Value, statusTextElement.Value);
        }

        private void ValidateStatusCode(string statusCode, string statusText)
        {
            // Any other code, e.g. "500", is reported together with the status text.
            if (statusCode != "200")
            {
                throw ExceptionFactory.CreateHttpErrorException(function, statusCode, statusText);
            }
        }

        public XElement GetDataElement()
        {
            // Returns null when the response has no data element.
            return responseElement.Element("data");
        }
    }
}
