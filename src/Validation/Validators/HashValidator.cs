/*
 * Accepts any non-empty string without a space character; other whitespace, such as a tab, is not
 * checked.
 */
namespace Vallevan.Bitly.Net.Validation.Validators
{
    internal class HashValidator : ISingleValidator<string>
    {
        public bool IsValid(string input)
        {
            return !string.IsNullOrEmpty(input) && !input.Contains(" ");
        }
    }
}
