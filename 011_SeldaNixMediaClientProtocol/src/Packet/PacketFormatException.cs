using System;
using System.Runtime.Serialization;

namespace SeldaNix.MediaClient.Protocol.Packet
{
    /// <summary>
    /// The exception that is thrown when a packet has an invalid format.
    /// </summary>
    [Serializable]
    public class PacketFormatException : Exception
    {
        /// <summary>
        /// Creates a new instance of the <see cref="PacketFormatException"/> class.
        /// </summary>
        public PacketFormatException()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PacketFormatException"/> class using the specified <paramref name="message"/>.
        /// </summary>
        /// <param name="message">The error message.</param>
        public PacketFormatException(string message) : base(message)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PacketFormatException"/> class using the specified <paramref name="message"/> and <paramref name="inner"/> exception.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="inner">The inner exception.</param>
        public PacketFormatException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PacketFormatException"/> class from serialized data.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected PacketFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
