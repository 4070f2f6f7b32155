/*
 * The contract SendRequest relies on: Function names the URL path, and CreateRequest returns a
 * request carrying the function's own parameters.
 */
using Vallevan.Bitly.Net.Request;

namespace Vallevan.Bitly.Net.Functions
{
    internal interface IFunction
    {
        FunctionName Function { get; }
        HttpRequest CreateRequest();
    }
}
