/*
 * Records whether a domain is a pro domain; the parser sets this when the reply's count is above
 * zero.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class ProDomainResult
    {
        internal ProDomainResult() { }

        public bool IsProDomain { get; internal set; }
        public string Domain { get; internal set; }
    }
}
