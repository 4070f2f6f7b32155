/*
 * Accepts a scheme of word characters followed by "://". The host must start with a word character
 * or @ and be at least two characters long. Any non-space characters may follow up to the end.
 */
using System.Text.RegularExpressions;

namespace Vallevan.Bitly.Net.Validation.Validators
{
    internal class UrlValidator : ISingleValidator<string>
    {
        private static Regex urlRegex = new Regex(@"^\w+:\/\/[\w@][\w.:@]+\S*\z", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public bool IsValid(string input)
        {
            return urlRegex.IsMatch(input);
        }
    }
}
