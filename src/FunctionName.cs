namespace Vallevan.Bitly.Net
{
    /// <summary>
    /// The bit.ly functions supported in the API as listed: http://bit.ly/api-docs
    /// </summary>
    public enum FunctionName
    {
        /// <summary>
        /// Each member's lowercase name is used as the endpoint path, so names must match the
        /// service functions.
        /// </summary>
        Shorten,
        Expand,
        Validate,
        Clicks,
        ProDomain,
        Lookup,
        Authenticate,
        Info,
        Referrers,
    }
}
