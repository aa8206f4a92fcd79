using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Type of frame... depends on configuration of MediaClient
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoFrameType
    {
        /// <summary>
        /// Default... used internally
        /// </summary>
        None,

        /// <summary>
        /// Direct3D 9
        /// </summary>
        D3D9,

        /// <summary>
        /// Direct3D 11
        /// </summary>
        D3D11,

        /// <summary>
        /// CPU - test usage only. Not supported in production - Rendering engine will match frame rate to the ticks of the provider
        /// </summary>
        I420,

        /// <summary>
        /// Serialized by name; as the last member its implicit value is one past I420.
        /// </summary>
        ARGB,
        /// <summary>
        /// A bitmap that a remote media facade builds on the client side
        /// </summary>
        RemotingBitmap
    }
}
