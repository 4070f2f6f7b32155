/*
 * Combines the link fields with a lazily built sequence of referrer stats, rebuilt on each
 * enumeration.
 */
using System.Collections.Generic;

namespace Vallevan.Bitly.Net.Results
{
    public class ReferrersResult : BaseResult
    {
        internal ReferrersResult() { }

        public IEnumerable<ReferrerStats> Referrers { get; internal set; }
    }
}
