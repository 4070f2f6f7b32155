/*
 * Describes an info call: the base class receives the short URLs, hashes and validator, and this
 * class adds only the Info name, which becomes the URL path, and an empty GET request.
 */
using System.Collections.Generic;
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net.Functions
{
    class InfoFunction : MultipleParametersFunction
    {
        public InfoFunction(IEnumerable<string> shortUrls, IEnumerable<string> hashes, IValidator validator) : base(shortUrls, hashes, validator)
        {
        }

        public override FunctionName Function
        {
            get { return FunctionName.Info; }
        }

        protected override HttpRequest CreateRequestWithoutParameters()
        {
            return new HttpGetRequest();
        }
    }
}
