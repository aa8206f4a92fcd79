namespace SeldaNix.MediaClient.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// This type contains all known exceptions that content share 
    /// audio could throw.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AudioContentShareError
    {
        /// <summary>
        /// No error occurred.
        /// </summary>
        None,

        /// <summary>
        /// Content share audio failed.
        /// </summary>
        Failed
    }
}
