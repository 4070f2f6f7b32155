using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Vallevan.Bitly.Net.Exceptions;
using Xunit;

namespace Vallevan.Bitly.Net.Tests
{
    /// <summary>
    /// Calls BitlyClient against the stand-in, with the accounts of its appsettings.json.
    /// </summary>
    public class BitlyClientTests : IClassFixture<StandIn>
    {
        private static readonly BitlyClient Alice = new BitlyClient("alice", "R_alice_key");
        private readonly StandIn standIn;

        public BitlyClientTests(StandIn standIn)
        {
            this.standIn = standIn;
        }

        private static string LongUrl(string path)
        {
            return "http://127.0.0.1:9/" + path;
        }

        private static void Follow(string shortUrl, string referer)
        {
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var request = new HttpRequestMessage(HttpMethod.Get, shortUrl);
                if (referer != null)
                    request.Headers.Referrer = new Uri(referer);
                Assert.Equal(HttpStatusCode.Found, client.SendAsync(request).Result.StatusCode);
            }
        }

        [Fact]
        public void Shorten()
        {
            var first = Alice.Shorten(LongUrl("shorten"));
            Assert.True(first.NewHash);
            Assert.Equal(standIn.BaseUrl + first.Hash, first.Url);
            Assert.Equal(LongUrl("shorten"), first.LongUrl);

            // The same login and long URL find the existing link, so NewHash is false and the hash
            // repeats; the domain only replaces the host of the returned URL.
            var again = Alice.Shorten(LongUrl("shorten"), "vall.ev");
            Assert.False(again.NewHash);
            Assert.Equal("http://vall.ev/" + first.Hash, again.Url);

            // x_login makes the link Bob's, so it gets a new hash, while the global hash stays
            // that of Alice's link, which was the first made for this long URL.
            var forBob = Alice.Shorten(LongUrl("shorten"), "bob", "R_bob_key");
            Assert.True(forBob.NewHash);
            Assert.NotEqual(first.Hash, forBob.Hash);
            Assert.Equal(first.Hash, forBob.GlobalHash);

            Assert.Equal(LongUrl("shorten?q=a?b"), Alice.Shorten(LongUrl("shorten?q=a?b")).LongUrl);
        }

        [Fact]
        public void Expand()
        {
            var a = Alice.Shorten(LongUrl("expand/a"));
            var b = Alice.Shorten(LongUrl("expand/b"));

            Assert.Equal(LongUrl("expand/a"), Alice.ExpandShortUrl(a.Url).LongUrl);
            Assert.Equal(LongUrl("expand/b"), Alice.ExpandHash(b.Hash).LongUrl);
            // Results keep the order of the request, short URLs first and then hashes; an entry
            // asked for by hash carries no short URL, hence the null.
            var both = Alice.ExpandMultiple(new[] { a.Url }, new[] { b.Hash }).ToList();
            Assert.Equal(new[] { LongUrl("expand/a"), LongUrl("expand/b") }, both.Select(r => r.LongUrl));
            Assert.Equal(new[] { a.Url, null }, both.Select(r => r.ShortUrl));
            Assert.Equal(new[] { a.Hash, b.Hash }, both.Select(r => r.UserHash));
        }

        [Fact]
        public void Validate()
        {
            Assert.True(Alice.Validate("bob", "R_bob_key").Valid);
            Assert.False(Alice.Validate("bob", "R_alice_key").Valid);
        }

        [Fact]
        public void Clicks()
        {
            var clicked = Alice.Shorten(LongUrl("clicks/a"));
            var unclicked = Alice.Shorten(LongUrl("clicks/b"));
            var clickedForBob = Alice.Shorten(LongUrl("clicks/a"), "bob", "R_bob_key");
            Follow(clicked.Url, null);
            Follow(clicked.Url, null);
            Follow(clickedForBob.Url, null);

            var results = Alice.ClicksMultiple(new[] { clicked.Url }, new[] { unclicked.Hash }).ToList();
            Assert.Equal(new[] { 2, 0 }, results.Select(r => r.UserClicks));
            Assert.Equal(new[] { 3, 0 }, results.Select(r => r.GlobalClicks));
            Assert.Equal(new[] { null, unclicked.Hash }, results.Select(r => r.Hash));
        }

        [Fact]
        public void ProDomain()
        {
            var listed = Alice.IsProDomain("vall.ev");
            Assert.True(listed.IsProDomain);
            Assert.Equal("vall.ev", listed.Domain);
            Assert.False(Alice.IsProDomain("other.test").IsProDomain);
        }

        [Fact]
        public void Lookup()
        {
            var a = Alice.Shorten(LongUrl("lookup/a"));
            var b = Alice.Shorten(LongUrl("lookup/b"));

            var one = Alice.Lookup(LongUrl("lookup/a"));
            Assert.Equal(a.Url, one.ShortUrl);
            Assert.Equal(LongUrl("lookup/a"), one.Url);
            var several = Alice.Lookup(new[] { LongUrl("lookup/b"), LongUrl("lookup/a") }).ToList();
            Assert.Equal(new[] { b.Hash, a.Hash }, several.Select(r => r.GlobalHash));
        }

        [Fact]
        public void Authenticate()
        {
            var right = Alice.Authenticate("bob", "bob-password");
            Assert.True(right.Successful);
            Assert.Equal("bob", right.Username);
            Assert.Equal("R_bob_key", right.ApiKey);

            var wrong = Alice.Authenticate("bob", "alice-password");
            Assert.False(wrong.Successful);
            Assert.Equal("", wrong.ApiKey);
        }

        [Fact]
        public void Info()
        {
            var byAlice = Alice.Shorten(LongUrl("info"));
            var byBob = Alice.Shorten(LongUrl("info"), "bob", "R_bob_key");

            var results = Alice.InfoMultiple(new[] { byAlice.Url }, new[] { byBob.Hash }).ToList();
            Assert.Equal(new[] { "alice", "bob" }, results.Select(r => r.CreatedBy));
            // Both global hashes are Alice's, because her link to this URL was made first.
            Assert.Equal(new[] { byAlice.Hash, byAlice.Hash }, results.Select(r => r.GlobalHash));
            Assert.Equal("", Alice.InfoByHash(byBob.Hash).Title);
        }

        [Fact]
        public void Referrers()
        {
            var link = Alice.Shorten(LongUrl("referrers"));
            // The two clicks with the same referer are grouped into one entry, whose referrer is
            // that URL's host; the click without a Referer header is counted under the direct app.
            Follow(link.Url, "http://news.test/page");
            Follow(link.Url, "http://news.test/page");
            Follow(link.Url, null);

            var result = Alice.ReferrersShortUrl(link.Url);
            Assert.Equal(link.Hash, result.UserHash);
            var fromPage = result.Referrers.Single(r => r.Referrer != null);
            Assert.Equal("news.test", fromPage.Referrer);
            Assert.Equal("http://news.test/page", fromPage.Url);
            Assert.Equal(2, fromPage.Clicks);
            var direct = result.Referrers.Single(r => r.Referrer == null);
            Assert.Equal("direct", direct.ReferrerApp);
            Assert.Equal(1, direct.Clicks);
        }

        /// <summary>
        /// Each delegate passes one malformed or out-of-range argument, such as an empty login, a
        /// null key, a URL without a scheme, a URL followed by more text, or sixteen items.
        /// </summary>
        public static TheoryData<Action> BadInput = new TheoryData<Action>
        {
            () => new BitlyClient("", "R_alice_key"),
            () => new BitlyClient("alice", null),
            () => Alice.ExpandMultiple(new string[0], null),
            () => Alice.ClicksMultiple(null, Enumerable.Repeat("h", 16)),
            () => Alice.Lookup(Enumerable.Repeat(LongUrl("many"), 16)),
            () => Alice.InfoByShortUrl("127.0.0.1/1"),
            () => Alice.ReferrersHash("a b"),
            () => Alice.IsProDomain("a-sixteen-chars."),
            () => Alice.Shorten(LongUrl("x"), "bob", null),
            () => Alice.Shorten("127.0.0.1/x"),
            () => Alice.Shorten(LongUrl("x") + " and more"),
            () => Alice.ExpandShortUrl("see http://127.0.0.1/1"),
            () => Alice.Authenticate("bob", ""),
        };

        [Theory]
        [MemberData(nameof(BadInput))]
        public void BadInputThrowsBeforeAnyRequest(Action call)
        {
            Assert.Throws<ArgumentException>(call);
        }

        /// <summary>
        /// Alice's login with Bob's key fails the login check, Bob's login with Alice's key fails
        /// the x_login check, and the unknown items come back as NOT_FOUND entries; each message
        /// should name the status or the item.
        /// </summary>
        public static TheoryData<Func<object>, string> ServiceErrors = new TheoryData<Func<object>, string>
        {
            { () => new BitlyClient("alice", "R_bob_key").Validate("bob", "R_bob_key"), "500 (INVALID_LOGIN)" },
            { () => Alice.Shorten(LongUrl("x"), "bob", "R_alice_key"), "500 (INVALID_X_LOGIN)" },
            { () => Alice.ExpandHash("unknownhash"), "hash \"unknownhash\"" },
            { () => Alice.ClicksByShortUrl("http://127.0.0.1/unknownhash"), "shortUrl \"http://127.0.0.1/unknownhash\"" },
            { () => Alice.InfoByHash("unknownhash"), "hash \"unknownhash\"" },
            { () => Alice.ReferrersHash("unknownhash"), "hash \"unknownhash\"" },
            { () => Alice.Lookup(LongUrl("never-shortened")), "long url \"" + LongUrl("never-shortened") + "\"" },
        };

        [Theory]
        [MemberData(nameof(ServiceErrors))]
        public void ServiceErrorThrowsNamingTheItem(Func<object> call, string expected)
        {
            var exception = Assert.Throws<BitlyResultException>(call);
            Assert.Contains(expected, exception.Message);
        }
    }
}
