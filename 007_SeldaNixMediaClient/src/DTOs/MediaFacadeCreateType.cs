namespace SeldaNix.MediaClient.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// This is used to determine how to create an <see cref="SeldaNix.MediaClient.Interfaces.IMediaFacade" />.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaFacadeCreateType
    {
        /// <summary>
        /// The default create type.
        /// </summary>
        Default,

        /// <summary>
        /// Create a new <see cref="SeldaNix.MediaClient.Impl.MediaClientFacade" /> object.
        /// </summary>
        Assembly,

        /// <summary>
        /// Create a new <see cref="SeldaNix.MediaClient.Impl.MockMediaClientFacade" /> object.
        /// </summary>
        Directory
    }
}
