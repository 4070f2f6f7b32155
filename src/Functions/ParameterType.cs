/*
 * The two identifier kinds, short URL and hash, given distinct single-bit values 1 and 2.
 */
namespace Vallevan.Bitly.Net.Functions
{
    public enum ParameterType
    {
        ShortUrl = 0x01,
        Hash = 0x02,
    }
}
