using System;
using System.Runtime.Serialization;

namespace SeldaNix.MediaClient.Protocol.Exceptions
{
    /// <summary>
    /// Raised when a IProtocolSession or derived object is unable to connect.
    /// </summary>
    /// <seealso cref="System.Exception" />
    [Serializable]
    public class ProtocolSessionConnectException : Exception
    {
        /// <summary>
        /// These are the standard exception constructors, so callers can raise it with or without a
        /// message and an inner cause.
        /// </summary>
        public ProtocolSessionConnectException() { }
        public ProtocolSessionConnectException(string message) : base(message) { }
        public ProtocolSessionConnectException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// This constructor lets a serialized instance be restored, which the Serializable
        /// attribute relies on.
        /// </summary>
        protected ProtocolSessionConnectException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
