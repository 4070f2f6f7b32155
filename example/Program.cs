using System;
using System.Linq;
using Vallevan.Bitly.Net;
using Vallevan.Bitly.Net.Exceptions;

// Shortens each long URL given after the login and apiKey, expands it back and prints its clicks.
if (args.Length < 3)
{
    Console.Error.WriteLine("Usage: Example LOGIN APIKEY LONGURL [LONGURL...]");
    return 1;
}

try
{
    var client = new BitlyClient(args[0], args[1]);
    foreach (var longUrl in args.Skip(2))
    {
        var shortened = client.Shorten(longUrl);
        var expanded = client.ExpandShortUrl(shortened.Url);
        var clicks = client.ClicksByHash(shortened.Hash);
        Console.WriteLine("{0} -> {1} (hash {2}, {3} clicks)", expanded.LongUrl, shortened.Url, shortened.Hash, clicks.UserClicks);
    }
}
catch (Exception e) when (e is ArgumentException || e is BitlyResultException)
{
    Console.Error.WriteLine(e.Message);
    return 1;
}
return 0;
