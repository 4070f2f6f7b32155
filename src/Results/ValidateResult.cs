/*
 * Records whether the validate reply's valid element equalled 1.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class ValidateResult
    {
        internal ValidateResult() { }

        public bool Valid { get; internal set; }
    }
}
