namespace SeldaNix.MediaClient.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// In the spirit of Win32 APIs StartCapturing() and Vidyo's StartCapturingFallback(), 
    /// defines the accepted attach results.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaDeviceAttachResult
    {
        /// <summary>
        /// Use when not set by any client.
        /// </summary>
        NotSet,

        /// <summary>
        /// Normal operation.
        /// </summary>
        Normal,

        /// <summary>
        /// Fallback result.
        /// </summary>
        Fallback,

        /// <summary>
        /// Meaning StartCapturing() equivalent.
        /// </summary>
        NotAttached,

        /// <summary>
        /// Something went wrong.
        /// </summary>
        Error
    }
}
