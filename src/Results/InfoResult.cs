/*
 * Info data whose properties only the library's own code can set.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class InfoResult : BaseResult
    {
        public string Title { get; internal set; }
        public string CreatedBy { get; internal set; }

        internal InfoResult()
        {
        }
    }
}
