using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.DTOs
{
    /// <summary>
    /// The JSON names are camel-cased, so a property rename changes the stored keys. The defaults
    /// send a ping every 5 s and expire it after 30 s, which allows about 6 missed intervals.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProtocolSessionSettings
    {
        /// <summary>
        /// Gets or set the name of the session object.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the request expiration timeout value.
        /// </summary>
        /// <value>The request expiration timeout.</value>
        public TimeSpan RequestExpirationTimeout { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Gets or sets the value how frequently ping will be send out.
        /// </summary>
        public TimeSpan PingSendInternal { get; set; } = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Gets or sets the ping expiration timeout interval.
        /// </summary>
        public TimeSpan PingExpirationTimeout { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Gets or sets the timeout interval within which session needs to be started.
        /// </summary>
        public TimeSpan StartupTimeout { get; set; } = TimeSpan.FromSeconds(15);
    }
}
