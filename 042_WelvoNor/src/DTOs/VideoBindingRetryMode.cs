namespace WelvoNor.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    /// <summary>
    /// Describes how to reach out and retry setting up bindings
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]    
    public enum VideoBindingRetryMode
    {
        /// <summary>
        /// Written to JSON as camel-case names, e.g. "event", so renaming members breaks existing
        /// payloads.
        /// </summary>
        None=0,
        Direct=1,
        Event=2
    }
}
