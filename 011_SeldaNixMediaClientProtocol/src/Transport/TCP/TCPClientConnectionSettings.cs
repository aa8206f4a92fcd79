using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.Transport.TCP
{
    /// <summary>
    /// Encapsulates the settings required to create TCP Client Connection.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    [Serializable]
    public sealed class TCPClientConnectionSettings
    {
        /// <summary>
        /// Gets or sets the connection object name. Intended for logging.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the IP Address. Defaults to local host.
        /// </summary>
        public System.Net.IPAddress Address { get; set; }

        /// <summary>
        /// Gets or sets the port the server connection is listening on.
        /// </summary>
        public int Port { get; set; }
    }
}
