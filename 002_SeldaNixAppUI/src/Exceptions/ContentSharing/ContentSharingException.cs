namespace SeldaNix.AppUI.Exceptions.ContentSharing
{
    #region Using Directives
    using System;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    #endregion

    /// <summary>
    /// Content sharing exception.
    /// </summary>
    [Serializable]
    public class ContentSharingException : Exception
	{
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSharingException"/> class.
        /// </summary>
		public ContentSharingException()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSharingException"/> class with a
        /// specified error message.
        /// </summary>
        /// <param name="message">A <see cref="string"/> that describes the error.</param>
		public ContentSharingException(string message)
			: base(message)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSharingException"/> class with a
        /// specified error message and a reference to the inner exception that is the cause of this
        /// exception.
        /// </summary>
        /// <param name="message">An <see cref="string"/> that describes the error.</param>
        /// <param name="inner">The <see cref="Exception"/> that is the cause of the current exception, or a null reference
        /// if no inner exception is specified.
        /// </param>
		public ContentSharingException(string message, Exception inner)
			: base(message, inner)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSharingException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected ContentSharingException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the
        /// serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual
        /// information about the source or destination.</param>
        /// <exception cref="ArgumentNullException">info is a null reference.</exception>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(
			SerializationInfo info,
			StreamingContext context)
		{
			// This type adds no fields of its own, so the base data is all that gets serialized.
			// Any field added later must be written here and read back in the serialization
			// constructor, or it is lost when the exception crosses a serialization boundary.
			base.GetObjectData(info, context);
		}
        #endregion
    }
}
