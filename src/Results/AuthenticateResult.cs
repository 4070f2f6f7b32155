/*
 * Read-only outcome of an authenticate call: the internal constructor and private setters mean
 * only the library creates it and its values do not change afterwards.
 */
namespace Vallevan.Bitly.Net.Results
{
    public class AuthenticateResult
    {
        public string Username { get; private set; }
        public string ApiKey { get; private set; }
        public bool Successful { get; private set; }

        internal AuthenticateResult(string username, string apikey, bool successful)
        {
            Username = username;
            ApiKey = apikey;
            Successful = successful;
        }
    }
}
