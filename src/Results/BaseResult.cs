/*
 * Holds identifying fields shared by per-link results. The internal constructor and setters mean
 * only code in this assembly can create or fill them.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class BaseResult
    {
        internal BaseResult() { }

        public string ShortUrl { get; internal set; }
        public string Hash { get; internal set; }
        public string UserHash { get; internal set; }
        public string GlobalHash { get; internal set; }
    }
}
