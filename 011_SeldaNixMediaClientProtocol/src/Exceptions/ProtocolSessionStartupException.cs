using System;
using System.Runtime.Serialization;

namespace SeldaNix.MediaClient.Protocol.Exceptions
{
    /// <summary>
    /// Raised when a IProtocolSession or derived object is unable to start its internal processing routines.
    /// </summary>
    /// <seealso cref="System.Exception" />
    [Serializable]
    public class ProtocolSessionStartupException : Exception
    {
        /// <summary>
        /// These are the standard exception constructors; wrap the underlying startup failure as
        /// the inner exception to keep its stack trace.
        /// </summary>
        public ProtocolSessionStartupException() { }
        public ProtocolSessionStartupException(string message) : base(message) { }
        public ProtocolSessionStartupException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// This constructor lets a serialized instance be restored, which the Serializable
        /// attribute relies on.
        /// </summary>
        protected ProtocolSessionStartupException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
