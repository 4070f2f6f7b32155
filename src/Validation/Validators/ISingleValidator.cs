#pragma warning disable 1591 

namespace Vallevan.Bitly.Net.Validation.Validators
{
    /// <summary>
    /// Validates a single input value.
    /// </summary>
    /// <typeparam name="TInput">Type of the input.</typeparam>
    interface ISingleValidator<TInput>
    {
        /// <summary>
        /// Indicates whether the value provided for input is a valid input.
        /// </summary>
        /// <param name="input">Input value to validate.</param>
        /// <returns>True if value is valid; otherwise, false.</returns>
        bool IsValid(TInput input);
    }
}
