/*
 * Turns the raw XML of an authenticate call into an AuthenticateResult. After BaseResultParser
 * yields the data element, it requires an authenticate element with a successful child. Username
 * and API key are read, and required, only on success; on failure both stay empty strings, so a
 * rejected login returns a result rather than throwing.
 */
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    class AuthenticateResultParser : IResultParser<AuthenticateResult>
    {
        public AuthenticateResult Parse(string rawResult)
        {
            var baseParser = new BaseResultParser(rawResult, this);
            var dataElement = baseParser.GetDataElement();

            var authenticateElement = dataElement.Element("authenticate");
            if (authenticateElement == null)
                throw ExceptionFactory.CreateElementNotFoundException(Function, "authenticate", rawResult);

            var successfulElement = authenticateElement.Element("successful");
            if (successfulElement == null)
                throw ExceptionFactory.CreateElementNotFoundException(Function, "successful", rawResult);
            // Exact string match: 0, true, or 1 with surrounding whitespace all give false.
            var successful = successfulElement.Value == "1";

            string username = string.Empty;
            string apikey = string.Empty;
            if (successful)
            {
                var usernameElement = authenticateElement.Element("username");
                if (usernameElement == null)
                    throw ExceptionFactory.CreateElementNotFoundException(Function, "username", rawResult);
                username = usernameElement.Value;

                var apikeyElement = authenticateElement.Element("api_key");
                if (apikeyElement == null)
                    throw ExceptionFactory.CreateElementNotFoundException(Function, "api_key", rawResult);
                apikey = apikeyElement.Value;
            }

            return new AuthenticateResult(username, apikey, successful);
        }

        public FunctionName Function
        {
            get { return FunctionName.Authenticate; }
        }
    }
}
