/*
 * Exception type for failures while starting a window tracking. The message-only constructor
 * chains to the message-and-inner constructor with a null inner exception, and the protected
 * constructor restores an instance during serialization.
 */
namespace SeldaNix.WindowTracking.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class StartWindowTrackingException : Exception
    {
        #region Constructors and Destructors

        public StartWindowTrackingException()
        {
        }

        public StartWindowTrackingException(string message)
            : this(message, null)
        {
        }

        public StartWindowTrackingException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected StartWindowTrackingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
