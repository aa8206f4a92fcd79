namespace WelvoNor.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// The type of operation attempting to be performed
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoBindingArgumentType
    {
        /// <summary>
        /// Serialized by name in camel case, e.g. "bindStreamWithSettings", so renaming a member
        /// changes the JSON value.
        /// </summary>
        None = 0,
        Stream = 1,
        ParticipantStream = 2,
        BindStream = 3,
        BindStreamWithSettings = 4
    }
}
