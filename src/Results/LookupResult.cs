/*
 * Holds a lookup result: the URL looked up, its short URL and its global hash. Only this assembly
 * can create or fill it.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class LookupResult
    {
        internal LookupResult() { }

        public string Url { get; internal set; }
        public string ShortUrl { get; internal set; }
        public string GlobalHash { get; internal set; }
    }
}
