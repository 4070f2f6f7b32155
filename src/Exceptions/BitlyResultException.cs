/*
 * Carries errors found in an API response; the message is prefixed with the function's enum name,
 * e.g. Info gives Exception in Bit.ly function "Info": followed by the detail.
 */
using System;

namespace Vallevan.Bitly.Net.Exceptions
{
    [Serializable]
    public class BitlyResultException : Exception
    {
        public BitlyResultException(FunctionName function, string message)
            : base("Exception in Bit.ly function \"" + function + "\": " + message)
        {
        }
    }
}
