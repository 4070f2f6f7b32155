/*
 * Holds click counts for one link, filled from the user_clicks and global_clicks elements by the
 * clicks parser.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class ClicksResult : BaseResult
    {
        internal ClicksResult() { }

        public int UserClicks { get; internal set; }

        public int GlobalClicks { get; internal set; }
    }
}
