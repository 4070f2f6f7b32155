/*
 * Input checks the function objects run at construction; each returns false rather than throwing,
 * and the caller picks the exception.
 */
namespace Vallevan.Bitly.Net.Validation
{
    interface IValidator
    {
        bool IsValidHash(string hash);
        bool IsValidUrl(string url);
        bool IsValidDomain(string domain, bool allowEmpty);
        bool IsValidXUser(string login, string apiKey);
        bool IsValidLogin(string login);
        bool IsValidApiKey(string apiKey);
        bool IsValidShortUrl(string shortUrl);
    }
}
