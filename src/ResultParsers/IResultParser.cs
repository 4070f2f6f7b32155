/*
 * The non-generic part exposes only the function name, so code can hold any parser without knowing
 * its result type; the generic part adds Parse, with TResult covariant.
 */
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Functions;
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    interface IResultParser
    {
        FunctionName Function { get; }
    }

    interface IResultParser<out TResult> : IResultParser
    {
        TResult Parse(string rawResult);
    }
}
