namespace SeldaNix.AppUI.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    ///  Defines the Java <code>com.seldanix.nativewrapper.WPAPIs.LiveReactionSettings</code> class
    ///  to exchange LiveReactionSettings data between JavaScript and C# layer.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class LiveReactionSettings
    {
        /// <summary>
        /// Each flag is nullable, so a null value can stand apart from an explicit false.
        /// </summary>
        public bool? ShowPanelBorder { get; set; }
        public bool? ShowPlaceholder { get; set; }
        /// <summary>
        /// Serialized as "clipAnimationsToBounds" under the camel-case naming strategy.
        /// </summary>
        public bool? ClipAnimationsToBounds { get; set; }
        public bool? ShowDropShadow { get; set; }
    }
}
