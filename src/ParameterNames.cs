/*
 * Collects the query and form parameter names the request builders use, so each function spells a
 * given key the same way. x_login is used by both the authentication and shorten requests.
 */
namespace Vallevan.Bitly.Net
{
    internal class ParameterNames
    {
        public const string Format = "format";
        public const string Login = "login";
        public const string LongUrl = "longUrl";
        public const string Domain = "domain";
        public const string ApiKey = "apiKey";
        public const string XLogin = "x_login";
        public const string XApiKey = "x_apiKey";
        public const string ShortUrl = "shortUrl";
        public const string Hash = "hash";
        public const string Url = "url";
        public const string XPassword = "x_password";
    }
}
