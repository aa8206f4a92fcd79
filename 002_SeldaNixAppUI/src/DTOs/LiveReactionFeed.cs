namespace SeldaNix.AppUI.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    ///  Defines the Java <code>com.seldanix.nativewrapper.WPAPIs.LiveReactionFeed</code> class
    ///  to exchange LiveReactionFeed data between JavaScript and C# layer.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class LiveReactionFeed
    {
        /// <summary>
        /// Tag is sent under the JSON name "tag" because the class uses camel-case naming.
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// Serialized as "reactions"; the contents are defined by LiveReactionCollection.
        /// </summary>
        public LiveReactionCollection Reactions { get; set; }
        public LiveReactionType Reaction { get; set; }
    }
}
