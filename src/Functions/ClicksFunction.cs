/*
 * Gives the clicks function name and a GET request to the shared multi-parameter base. That base
 * validates the short URLs and hashes and appends them as query parameters.
 */
using System.Collections.Generic;
using Vallevan.Bitly.Net.Request;
using Vallevan.Bitly.Net.Validation;

namespace Vallevan.Bitly.Net.Functions
{
    internal class ClicksFunction : MultipleParametersFunction
    {
        public ClicksFunction(IEnumerable<string> shortUrls, IEnumerable<string> hashes, IValidator validator)
            : base(shortUrls, hashes, validator)
        {
        }

        public override FunctionName Function
        {
            get { return FunctionName.Clicks; }
        }

        protected override HttpRequest CreateRequestWithoutParameters()
        {
            return new HttpGetRequest();
        }
    }
}
