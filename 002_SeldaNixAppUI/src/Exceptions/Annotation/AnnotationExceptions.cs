/*
 * Defines five serializable exception types for the annotation window: already opening, already
 * closing, open failed, close failed and invalid data. Each type has the four usual exception
 * constructors, including the protected one that rebuilds the exception from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace SeldaNix.AppUI.Exceptions.Annotation
{
    /// <summary>
    /// Thrown when the annotation window is already opening.
    /// </summary>
    [Serializable]
    public class AnnotationAlreadyOpeningException : Exception
    {
        /// <summary>
        /// Without a message, the Exception base supplies its default text, which names the
        /// exception type.
        /// </summary>
        public AnnotationAlreadyOpeningException()
        {
        }

        public AnnotationAlreadyOpeningException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException, so its details travel with this one.
        /// </summary>
        public AnnotationAlreadyOpeningException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Runs when a serialized instance is read back. It restores the message and inner
        /// exception that Exception wrote to the SerializationInfo.
        /// </summary>
        protected AnnotationAlreadyOpeningException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when the annotation window is already closing.
    /// </summary>
    [Serializable]
    public class AnnotationAlreadyClosingException : Exception
    {
        public AnnotationAlreadyClosingException()
        {
        }

        public AnnotationAlreadyClosingException(string message)
            : base(message)
        {
        }

        public AnnotationAlreadyClosingException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Needed next to [Serializable] for deserialization, because the attribute alone supplies
        /// no such constructor.
        /// </summary>
        protected AnnotationAlreadyClosingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when the annotation window failed to open.
    /// </summary>
    [Serializable]
    public class AnnotationOpenFailedException : Exception
    {
        public AnnotationOpenFailedException()
        {
        }

        public AnnotationOpenFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wraps the error that made the open fail as InnerException.
        /// </summary>
        public AnnotationOpenFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected AnnotationOpenFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when the annotation window failed to close.
    /// </summary>
    [Serializable]
    public class AnnotationCloseFailedException : Exception
    {
        public AnnotationCloseFailedException()
        {
        }

        public AnnotationCloseFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wraps the error that made the close fail as InnerException.
        /// </summary>
        public AnnotationCloseFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Restores the serialized message and inner exception through the Exception base.
        /// </summary>
        protected AnnotationCloseFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when the data given for the annotation window is not valid.
    /// </summary>
    [Serializable]
    public class AnnotationInvalidDataException : Exception
    {
        public AnnotationInvalidDataException()
        {
        }

        /// <summary>
        /// The message can say which part of the data was not accepted.
        /// </summary>
        public AnnotationInvalidDataException(string message)
            : base(message)
        {
        }

        public AnnotationInvalidDataException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor, used when an instance is read back from serialized data.
        /// </summary>
        protected AnnotationInvalidDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
