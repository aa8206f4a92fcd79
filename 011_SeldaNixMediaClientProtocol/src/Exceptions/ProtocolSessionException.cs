using System;
using System.Runtime.Serialization;

namespace SeldaNix.MediaClient.Protocol.Exceptions
{
    /// <summary>
    /// Raised when an unhandled error has occurred while interacting with IProtocolSession implemented classes.
    /// </summary>
    /// <seealso cref="System.Exception" />
    [Serializable]
    public class ProtocolSessionException : Exception
    {
        /// <summary>
        /// These are the standard exception constructors for errors that fit neither the connect
        /// nor the startup case.
        /// </summary>
        public ProtocolSessionException() { }
        public ProtocolSessionException(string message) : base(message) { }
        public ProtocolSessionException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// This constructor lets a serialized instance be restored, which the Serializable
        /// attribute relies on.
        /// </summary>
        protected ProtocolSessionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
