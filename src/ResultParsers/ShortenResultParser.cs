/*
 * Reads a shorten response's single data element into a ShortenResult. new_hash is parsed as an
 * integer and any value above zero sets NewHash, e.g. 1 gives true and 0 gives false.
 */
using Vallevan.Bitly.Net.Exceptions;
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    class ShortenResultParser : IResultParser<ShortenResult>
    {
        public ShortenResult Parse(string rawResult)
        {
            var baseParser = new BaseResultParser(rawResult, this);
            var dataElement = baseParser.GetDataElement();

            return new ShortenResult()
            {
                Url = dataElement.Element("url").Value,
                Hash = dataElement.Element("hash").Value,
                GlobalHash = dataElement.Element("global_hash").Value,
                LongUrl = dataElement.Element("long_url").Value,
                NewHash = int.Parse(dataElement.Element("new_hash").Value) > 0
            };
        }

        public FunctionName Function 
        {
            get { return FunctionName.Shorten; }
        }
    }
}
