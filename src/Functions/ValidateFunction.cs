/*
 * Holds the credentials of another account to be checked and sends them as the XLogin and XApiKey
 * parameters of a GET request. Both are checked in the constructor, login first, and a null or
 * empty value throws an ArgumentException naming login or apiKey, even though the client's public
 * method calls them xLogin and xApiKey. The client's own credentials are added separately when the
 * request is sent.
 */
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net.Functions
{
    class ValidateFunction : IFunction
    {
        private readonly string login;
        private readonly string apiKey;

        public ValidateFunction(string login, string apiKey, IValidator validator)
        {
            if ( ! validator.IsValidLogin(login))
                throw ExceptionFactory.CreateMissingArgumentException("login");
            this.login = login;

            if ( ! validator.IsValidApiKey(apiKey))
                throw ExceptionFactory.CreateMissingArgumentException("apiKey");
            this.apiKey = apiKey;
        }

        public FunctionName Function
        {
            get { return FunctionName.Validate; }
        }

        public HttpRequest CreateRequest()
        {
            var request = new HttpGetRequest();
            request.AddParameter(ParameterNames.XLogin, login);
            request.AddParameter(ParameterNames.XApiKey, apiKey);

            return request;
        }
    }
}
