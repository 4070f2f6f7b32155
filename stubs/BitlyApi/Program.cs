// Stand-in for the bit.ly v3 API, not the real service. It serves the calls that Vallevan.Bitly.Net
// makes, with XML answers: links live in memory, are counted when followed at /{hash}, and accounts
// and pro domains come from appsettings.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;

var app = WebApplication.CreateBuilder(args).Build();

var accounts = app.Configuration.GetSection("Accounts").GetChildren()
    .ToDictionary(account => account["Login"], account => (ApiKey: account["ApiKey"], Password: account["Password"]));
var proDomains = app.Configuration.GetSection("ProDomains").GetChildren().Select(domain => domain.Value).ToList();
var links = new List<Link>();
var titleClient = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };

app.MapGet("/v3/{name}", (HttpContext context, string name) => Answer(context, name, context.Request.Query));
app.MapPost("/v3/authenticate", async Task<IResult> (HttpContext context) => await Answer(context, "authenticate", await context.Request.ReadFormAsync()));

app.MapGet("/{hash}", (HttpContext context, string hash) =>
{
    lock (links)
    {
        var link = Find(hash);
        if (link == null)
            return Results.NotFound();
        link.Referers.Add(context.Request.Headers.Referer.ToString());
        // Results.Redirect answers with 302 Found, while bit.ly answers its short links with 301
        // Moved Permanently.
        return Results.Redirect(link.LongUrl);
    }
});

app.Run();

async Task<IResult> Answer(HttpContext context, string name, IEnumerable<KeyValuePair<string, StringValues>> parameters)
{
    var given = parameters.ToDictionary(p => p.Key, p => p.Value);
    string[] All(string key) => given.TryGetValue(key, out var values) ? values.ToArray() : new string[0];
    string One(string key) => All(key).FirstOrDefault();
    var host = "http://" + context.Request.Host + "/";

    if (!IsAccount(One("login"), One("apiKey")))
        return Respond(500, "INVALID_LOGIN", null);

    var data = new XElement("data");
    if (name == "shorten")
    {
        var xLogin = One("x_login");
        if (xLogin != null && !IsAccount(xLogin, One("x_apiKey")))
            return Respond(500, "INVALID_X_LOGIN", null);
        var user = xLogin ?? One("login");
        var longUrl = One("longUrl");

        Link link;
        lock (links)
            link = links.FirstOrDefault(l => l.Login == user && l.LongUrl == longUrl);
        var newHash = link == null;
        if (newHash)
        {
            link = new Link { LongUrl = longUrl, Login = user, Title = await ReadTitle(longUrl) };
            lock (links)
            {
                link.Hash = ToBase36(links.Count + 1);
                links.Add(link);
            }
        }
        lock (links)
            data.Add(new XElement("url", (One("domain") != null ? "http://" + One("domain") + "/" : host) + link.Hash),
                new XElement("hash", link.Hash),
                new XElement("global_hash", GlobalHash(link)),
                new XElement("long_url", link.LongUrl),
                new XElement("new_hash", newHash ? 1 : 0));
        return Respond(200, "OK", data);
    }

    lock (links)
    {
        // Short URLs and hashes, each with the link it names (null when unknown), in the order sent.
        var items = All("shortUrl").Select(url => (Key: "short_url", Value: url, Link: Find(url.Substring(url.LastIndexOf('/') + 1))))
            .Concat(All("hash").Select(hash => (Key: "hash", Value: hash, Link: Find(hash))));

        XElement Entry(string tag, (string Key, string Value, Link Link) item, Func<Link, object> details)
        {
            var entry = new XElement(tag, new XElement(item.Key, item.Value));
            if (item.Link == null)
                entry.Add(new XElement("error", "NOT_FOUND"));
            else
                entry.Add(new XElement("user_hash", item.Link.Hash), new XElement("global_hash", GlobalHash(item.Link)), details(item.Link));
            return entry;
        }

        switch (name)
        {
            case "expand":
                data.Add(items.Select(item => Entry("entry", item, link => new XElement("long_url", link.LongUrl))));
                break;
            case "clicks":
                data.Add(items.Select(item => Entry("clicks", item, link => new[]
                {
                    new XElement("user_clicks", link.Referers.Count),
                    new XElement("global_clicks", links.Where(l => l.LongUrl == link.LongUrl).Sum(l => l.Referers.Count))
                })));
                break;
            case "info":
                data.Add(items.Select(item => Entry("info", item, link => new[]
                {
                    new XElement("title", link.Title),
                    new XElement("created_by", link.Login)
                })));
                break;
            case "referrers":
                data = Entry("data", items.First(), link => link.Referers.GroupBy(referer => referer).Select(group => group.Key == ""
                    ? new XElement("referrers", new XElement("referrer_app", "direct"), new XElement("clicks", group.Count()))
                    : new XElement("referrers",
                        new XElement("referrer", Uri.TryCreate(group.Key, UriKind.Absolute, out var uri) ? uri.Host : group.Key),
                        new XElement("url", group.Key),
                        new XElement("clicks", group.Count()))));
                break;
            case "lookup":
                data.Add(All("url").Select(url =>
                {
                    var first = links.FirstOrDefault(l => l.LongUrl == url);
                    return first == null
                        ? new XElement("lookup", new XElement("url", url), new XElement("error", "NOT_FOUND"))
                        : new XElement("lookup", new XElement("url", url), new XElement("short_url", host + first.Hash), new XElement("global_hash", first.Hash));
                }));
                break;
            case "validate":
                data.Add(new XElement("valid", IsAccount(One("x_login"), One("x_apiKey")) ? 1 : 0));
                break;
            case "authenticate":
                var login = One("x_login");
                var successful = login != null && accounts.TryGetValue(login, out var account) && account.Password == One("x_password");
                data.Add(new XElement("authenticate", new XElement("successful", successful ? 1 : 0),
                    successful ? new[] { new XElement("username", login), new XElement("api_key", accounts[login].ApiKey) } : null));
                break;
            case "prodomain":
                data.Add(new XElement("domain", One("domain")), new XElement("bitly_pro_domain", proDomains.Contains(One("domain")) ? 1 : 0));
                break;
            default:
                return Results.NotFound();
        }
    }
    return Respond(200, "OK", data);
}

bool IsAccount(string login, string apiKey)
{
    return login != null && accounts.TryGetValue(login, out var account) && account.ApiKey == apiKey;
}

Link Find(string hash)
{
    return links.FirstOrDefault(l => l.Hash == hash);
}

// A long URL's global hash is the hash of the first link made for it.
string GlobalHash(Link link)
{
    return links.First(l => l.LongUrl == link.LongUrl).Hash;
}

async Task<string> ReadTitle(string url)
{
    try
    {
        var page = await titleClient.GetStringAsync(url);
        var match = Regex.Match(page, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        return match.Success ? match.Groups[1].Value.Trim() : "";
    }
    catch (Exception)
    {
        return "";
    }
}

static IResult Respond(int statusCode, string statusText, XElement data)
{
    var response = new XElement("response", new XElement("status_code", statusCode), new XElement("status_txt", statusText), data);
    // The answer is always XML and no format parameter is read, while the bit.ly v3 API answers
    // JSON unless format=xml or format=txt is asked for.
    return Results.Content(response.ToString(), "text/xml");
}

static string ToBase36(int number)
{
    var text = "";
    do
    {
        text = "0123456789abcdefghijklmnopqrstuvwxyz"[number % 36] + text;
        number /= 36;
    } while (number > 0);
    return text;
}

class Link
{
    public string Hash;
    public string LongUrl;
    public string Login;
    public string Title;
    // One entry per click: the Referer header it came with, "" when there was none.
    public List<string> Referers = new List<string>();
}
