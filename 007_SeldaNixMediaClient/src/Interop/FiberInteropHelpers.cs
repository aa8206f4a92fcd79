using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interop
{
    /// <summary>
    /// Conversions between the engine's integer values and the media client's types.
    /// </summary>
    internal static class FiberInteropHelpers
    {
        /// <summary>
        /// The engine's stream type number as a <see cref="MediaStreamType"/>; a number the media client
        /// does not know becomes <see cref="MediaStreamType.None"/>.
        /// </summary>
        internal static MediaStreamType ConvertStreamType(int streamType)
        {
            return Enum.IsDefined(typeof(MediaStreamType), streamType) ? (MediaStreamType)streamType : MediaStreamType.None;
        }

        /// <summary>
        /// The engine's stream type number of a <see cref="MediaStreamType"/>.
        /// </summary>
        internal static int ConvertStreamType(MediaStreamType streamType)
        {
            return (int)streamType;
        }
    }
}
