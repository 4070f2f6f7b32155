/*
 * Checks the domain when constructed, with empty values not allowed, and throws ArgumentException
 * if the check fails, so no request is built for a bad domain. CreateRequest returns a GET request
 * carrying only the domain parameter; credentials are added later by the client.
 */
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net.Functions
{
    class ProDomainFunction : IFunction
    {
        private readonly string domain;

        public ProDomainFunction(string domain, IValidator validator)
        {
            if (!validator.IsValidDomain(domain, false))
                throw ExceptionFactory.CreateInvalidDomainException(domain);
            this.domain = domain;
        }

        public FunctionName Function
        {
            get { return FunctionName.ProDomain; }
        }

        public HttpRequest CreateRequest()
        {
            var request = new HttpGetRequest();
            request.AddParameter(ParameterNames.Domain, domain);

            return request;
        }
    }
}
