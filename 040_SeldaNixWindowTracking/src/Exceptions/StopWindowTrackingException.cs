/*
 * Exception type for failures while stopping a window tracking. The message-only constructor
 * chains to the message-and-inner constructor with a null inner exception, and the protected
 * constructor restores an instance during serialization.
 */
namespace SeldaNix.WindowTracking.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class StopWindowTrackingException : Exception
    {
        #region Constructors and Destructors

        public StopWindowTrackingException()
        {
        }

        public StopWindowTrackingException(string message)
            : this(message, null)
        {
        }

        public StopWindowTrackingException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected StopWindowTrackingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
