using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media session statistics the engine reports as JSON (read by the diagnostics event
    /// sources into <see cref="Events.MediaSessionStatisticsEventArgs"/>).
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed partial class MediaSessionStatistics
    {
    }
}
