/*
 * Reads a validate reply after the envelope check and maps the valid element to a boolean. The
 * result is true only for the integer 1, e.g. "0" or "2" give false.
 */
using Vallevan.Bitly.Net.Results;

namespace Vallevan.Bitly.Net.ResultParsers
{
    internal class ValidateResultParser : IResultParser<ValidateResult>
    {
        public ValidateResult Parse(string rawResult)
        {
            var baseParser = new BaseResultParser(rawResult, this);
            var dataElement = baseParser.GetDataElement();

            var result = new ValidateResult() { Valid = int.Parse(dataElement.Element("valid").Value) == 1 };
            return result;
        }

        public FunctionName Function
        {
            get { return FunctionName.Validate; }
        }
    }
}
