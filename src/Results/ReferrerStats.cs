/*
 * Describes one referrer line: a referrer or referrer app, at least one of which the parser sets,
 * plus an optional URL and a click count.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class ReferrerStats
    {
        internal ReferrerStats() { }

        public string Referrer { get; internal set; }
        public string ReferrerApp { get; internal set; }
        public string Url { get; internal set; }
        public int Clicks { get; internal set; }
    }
}
