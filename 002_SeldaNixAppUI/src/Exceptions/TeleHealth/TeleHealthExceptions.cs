/*
 * Defines five serializable exception types for the TeleHealth window: already opening, already
 * closing, open failed, close failed and invalid data. Each type has the four usual exception
 * constructors, including the protected one that rebuilds the exception from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace SeldaNix.AppUI.Exceptions.TeleHealth
{
    /// <summary>
    /// Thrown when the TeleHealth window is already opening.
    /// </summary>
    [Serializable]
    public class TeleHealthAlreadyOpeningException : Exception
    {
        /// <summary>
        /// With no message, the text falls back to the Exception default, which names this type.
        /// </summary>
        public TeleHealthAlreadyOpeningException()
        {
        }

        public TeleHealthAlreadyOpeningException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The inner exception is kept as InnerException, so callers can see what caused this one.
        /// </summary>
        public TeleHealthAlreadyOpeningException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Called when a serialized instance is read back. The Exception base restores the message
        /// and inner exception from the SerializationInfo.
        /// </summary>
        protected TeleHealthAlreadyOpeningException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when the TeleHealth window is already closing.
    /// </summary>
    [Serializable]
    public class TeleHealthAlreadyClosingException : Exception
    {
        public TeleHealthAlreadyClosingException()
        {
        }

        public TeleHealthAlreadyClosingException(string message)
            : base(message)
        {
        }

        public TeleHealthAlreadyClosingException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Needed for deserialization, because [Serializable] does not supply this constructor.
        /// </summary>
        protected TeleHealthAlreadyClosingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when the TeleHealth window failed to open.
    /// </summary>
    [Serializable]
    public class TeleHealthOpenFailedException : Exception
    {
        public TeleHealthOpenFailedException()
        {
        }

        public TeleHealthOpenFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wraps the error that made the open fail as InnerException.
        /// </summary>
        public TeleHealthOpenFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected TeleHealthOpenFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when the TeleHealth window failed to close.
    /// </summary>
    [Serializable]
    public class TeleHealthCloseFailedException : Exception
    {
        public TeleHealthCloseFailedException()
        {
        }

        public TeleHealthCloseFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wraps the error that made the close fail as InnerException.
        /// </summary>
        public TeleHealthCloseFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Restores the serialized message and inner exception through the Exception base.
        /// </summary>
        protected TeleHealthCloseFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when the data given for the TeleHealth window is not valid.
    /// </summary>
    [Serializable]
    public class TeleHealthInvalidDataException : Exception
    {
        public TeleHealthInvalidDataException()
        {
        }

        /// <summary>
        /// The message can say which part of the data was not accepted.
        /// </summary>
        public TeleHealthInvalidDataException(string message)
            : base(message)
        {
        }

        public TeleHealthInvalidDataException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor, used when an instance is read back from serialized data.
        /// </summary>
        protected TeleHealthInvalidDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
