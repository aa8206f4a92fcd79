namespace SeldaNix.MediaClient.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// This type contains all known exceptions that <see cref="MediaDevice"/>
    /// could throw.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDeviceError
    {
        /// <summary>
        /// No error occurred.
        /// </summary>
        None,

        /// <summary>
        /// The media devices are invalid.
        /// </summary>
        Invalid
    }
}
