/*
 * Reads a pro-domain reply after the envelope check and copies the domain text. Any
 * bitly_pro_domain value above zero counts as true, e.g. "1" gives true and "0" gives false.
 */
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    internal class ProDomainResultParser : IResultParser<ProDomainResult>
    {
        public ProDomainResult Parse(string rawResult)
        {
            var baseParser = new BaseResultParser(rawResult, this);
            var dataElement = baseParser.GetDataElement();

            var result = new ProDomainResult()
                             {
                                 Domain = dataElement.Element("domain").Value,
                                 IsProDomain = int.Parse(dataElement.Element("bitly_pro_domain").Value) > 0
                             };
            return result;
        }

        public FunctionName Function
        {
            get { return FunctionName.ProDomain; }
        }
    }
}
