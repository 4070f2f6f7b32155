/*
 * Holds a shorten result: the short URL, its hash and global hash, the long URL, and a NewHash
 * flag. Only this assembly can create or fill it.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class ShortenResult
    {
        internal ShortenResult() { }

        public bool NewHash { get; internal set; }
        public string Url { get; internal set; }
        public string Hash { get; internal set; }
        public string GlobalHash { get; internal set; }
        public string LongUrl { get; internal set; }
    }
}
