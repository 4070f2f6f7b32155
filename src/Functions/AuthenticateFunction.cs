/*
 * Builds a POST request carrying a login and password after the constructor rejects a null or
 * empty value for either. The parameters are added as x_login and then x_password. Url is not set
 * here, so it must be assigned before SendRequest.
 */
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Request;

namespace Vallevan.Bitly.Net.Functions
{
    internal class AuthenticateFunction : IFunction
    {
        private readonly string login;
        private readonly string password;

        public AuthenticateFunction(string login, string password)
        {
            // Login is checked before password, so when both are missing the exception names
            // login.
            if (string.IsNullOrEmpty(login))
            {
                throw ExceptionFactory.CreateMissingArgumentException("login");
            }
            if(string.IsNullOrEmpty(password))
            {
                throw ExceptionFactory.CreateMissingArgumentException("password");
            }

            this.login = login;
            this.password = password;
        }

        public FunctionName Function
        {
            get { return FunctionName.Authenticate; }
        }

        public HttpRequest CreateRequest()
        {
            var result = new HttpPostRequest();
            result.AddParameter(ParameterNames.XLogin, login);
            result.AddParameter(ParameterNames.XPassword, password);
            return result;
        }
    }
}
