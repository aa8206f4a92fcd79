using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Protocol.Transport.TCP
{
    /// <summary>
    /// Encapsulates the settings required to setup TCP Server Connection.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    [Serializable]
    public sealed class TCPServerConnectionSettings
    {
        /// <summary>
        /// Gets or sets the connection object name. Intended for logging.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the flag to skip launching the remoting server application.
        /// </summary>
        public bool SkipRemotingServerApp { get; set; }

        /// <summary>
        /// Gets or sets the application path for the remoting server application.
        /// </summary>
        public string RemotingServerAppPath { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the name of the remoting server application.
        /// </summary>
        public string RemotingServerAppName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the optional address for where the local socket is listening.
        /// </summary>
        public System.Net.IPAddress Address { get; set; }

        /// <summary>
        /// Gets or sets the minimimum port for the socket port range.
        /// </summary>
        public int MinPort { get; set; }

        /// <summary>
        /// Gets or sets the maximum port for the socket port range.
        /// </summary>
        public int MaxPort { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TCPServerConnectionSettings"/> class.
        /// </summary>
        public TCPServerConnectionSettings()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TCPServerConnectionSettings"/> class.
        /// </summary>
        /// <param name="remotingServerAppName">Name of the remoting server application.</param>
        /// <param name="minPort">The minimum port.</param>
        /// <param name="maxPort">The maximum port.</param>
        public TCPServerConnectionSettings(string remotingServerAppName, int minPort, int maxPort)
        {
            RemotingServerAppName = remotingServerAppName;
            MinPort = minPort;
            MaxPort = maxPort;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TCPServerConnectionSettings" /> class.
        /// </summary>
        /// <param name="remotingServerAppPath">Remoting Server Application Path.</param>
        /// <param name="remotingServerAppName">Name of the remoting server application.</param>
        /// <param name="minPort">The minimum port.</param>
        /// <param name="maxPort">The maximum port.</param>
        public TCPServerConnectionSettings(string remotingServerAppPath, string remotingServerAppName, int minPort, int maxPort)
        {
            RemotingServerAppPath = remotingServerAppPath;
            RemotingServerAppName = remotingServerAppName;
            MinPort = minPort;
            MaxPort = maxPort;
        }

        /// <summary>
        /// Skips launching the remoting server if the application name is empty.
        /// </summary>
        public void OmitRemotingServerIfEmpty()
        {
            // Only an empty or null name sets the flag. A name made only of whitespace still
            // counts as present.
            if (string.IsNullOrEmpty(RemotingServerAppName))
            {
                SkipRemotingServerApp = true;
            }
        }
    }
}
