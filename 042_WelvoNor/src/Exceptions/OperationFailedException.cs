namespace WelvoNor.Exceptions
{
    using System;

    /// <summary>
    /// Thrown, or handed to a promise's rejection, when a media operation reports failure without
    /// an exception of its own.
    /// </summary>
    [Serializable]
    public sealed class OperationFailedException : Exception
    {
        /// <summary>
        /// Creates the exception with a message.
        /// </summary>
        public OperationFailedException(string message)
            : base(message)
        {
        }
    }
}
