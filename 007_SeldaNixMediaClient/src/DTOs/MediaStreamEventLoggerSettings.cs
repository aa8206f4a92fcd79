using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The settings of the stream event log (MediaStreamEventLogger): where it is written (the media
    /// log folder) and whether the simple and the verbose (JSON) logs are written.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaStreamEventLoggerSettings
    {
        public MediaLogSettings MediaLogSettings { get; set; }

        public bool EnableStreamEventLogging { get; set; }

        public bool EnableVerboseStreamEventLogging { get; set; }
    }
}
