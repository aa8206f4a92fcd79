using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.Protocol.DTOs
{
    /// <summary>
    /// Protocol connection status
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ProtocolSessionConnectionStatus
    {
        /// <summary>
        /// Disconnecting
        /// </summary>
        Disconnecting = 0,

        /// <summary>
        /// Disconnected
        /// </summary>
        Disconnected = 1,

        /// <summary>
        /// Connecting
        /// </summary>
        Connecting = 2,

        /// <summary>
        /// Connected
        /// </summary>
        Connected = 3,
    }

    /// <summary>
    /// Protocol session disconnect reason
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ProtocolSessionDisconnectReason
    {
        /// <summary>
        /// Normal disconnect
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Failed to connect
        /// </summary>
        ConnectError =1,

        /// <summary>
        /// Failed with I/O error
        /// </summary>
        IOError =2,

        /// <summary>
        /// The TU server stopped
        /// </summary>
        ServerDown =3,

        /// <summary>
        /// The TU server sent a terminal disconnect
        /// </summary>
        TerminalDisconnected =4
    }

    /// <summary>
    /// Transport channel type
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum TransportChannelType
    {
        /// <summary>
        /// The numeric values are fixed. Reordering them changes what existing ints mean, though
        /// the JSON keeps using names.
        /// </summary>
        Default = 0,
        TCP = 1,
        ICA = 2,
    }
}
