/*
 * Exception type for failures while creating a window tracking. The message-only constructor
 * chains to the message-and-inner constructor with a null inner exception, and the protected
 * constructor restores an instance during serialization.
 */
namespace SeldaNix.WindowTracking.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class CreateWindowTrackingException : Exception
    {
        #region Constructors and Destructors

        public CreateWindowTrackingException()
        {
        }

        public CreateWindowTrackingException(string message)
            : this(message, null)
        {
        }

        public CreateWindowTrackingException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected CreateWindowTrackingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
