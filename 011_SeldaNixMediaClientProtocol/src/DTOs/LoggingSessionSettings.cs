using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.DTOs
{
    /// <summary>
    /// Defaults give a 256 KiB transmit limit split into 20 KiB chunks, which is about 13 chunks
    /// per full transfer (262144 / 20480 = 12.8).
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class LoggingSessionSettings : ProtocolSessionSettings
    {
        /// <summary>
        /// Gets or sets the Path where log files to be stored.
        /// </summary>
        public string LogPath { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the log filename prefix.
        /// </summary>
        public string LogPrefix { get; set; } = "Remote";

        /// <summary>
        /// Gets or sets the max size of capacity in a data transfer session.
        /// </summary>
        public UInt32 MaxTransmitSize { get; set; } = 256*1024;

        /// <summary>
        /// Gets or sets the data chunk size in a split.
        /// </summary>
        public UInt32 MaxChunkSize { get; set; } = 20*1024;

        /// <summary>
        /// Gets or sets the timeout value for a transmit session.
        /// </summary>
        public TimeSpan TransmitTimeout { get; set; } = TimeSpan.FromSeconds(15);
    }
}
