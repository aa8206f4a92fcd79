namespace WelvoNor.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Specifies the desired behavior for how subviews initialize their native views
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoFrameInitializationOption
    {
        /// <summary>
        /// JSON uses camel-case names such as "cachedThenStock"; None, being zero, is what an
        /// omitted value becomes.
        /// </summary>
        None = 0,
        Cached = 1,
        Explicit = 2,
        CachedThenExplicit = 3,
        Stock = 4,
        CachedThenStock = 5
    }
}
