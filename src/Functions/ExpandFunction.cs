/*
 * Describes an expand call: the base class takes the short URLs, hashes and validator, while this
 * class supplies the Expand name, which becomes the URL path, and an empty GET request.
 */
using System.Collections.Generic;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net.Functions
{
    class ExpandFunction : MultipleParametersFunction
    {
        public ExpandFunction(IEnumerable<string> shortUrls, IEnumerable<string> hashes, IValidator validator) : base(shortUrls, hashes, validator)
        {
        }

        public override FunctionName Function
        {
            get { return FunctionName.Expand; }
        }

        protected override HttpRequest CreateRequestWithoutParameters()
        {
            return new HttpGetRequest();
        }
    }
}
