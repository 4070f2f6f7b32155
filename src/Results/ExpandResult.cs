/*
 * Adds the long URL, read from long_url, to the shared link fields of an expand entry.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class ExpandResult : BaseResult
    {
        internal ExpandResult() { }

        public string LongUrl { get; internal set; }
    }
}
