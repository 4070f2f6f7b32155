/*
 * Accepts a domain that is non-empty and at most 15 characters, so 15 characters pass and 16 fail.
 */
namespace Vallevan.Bitly.Net.Validation.Validators
{
    internal class DomainValidator : ISingleValidator<string>
    {
        public const int MaximumLength = 15;

        public bool IsValid(string domain)
        {
            return !string.IsNullOrEmpty(domain) && !(domain.Length > MaximumLength);
        }
    }
}
