namespace WelvoNor.Exceptions
{
    using System;

    /// <summary>
    /// Thrown when JSON from the script cannot be turned into media client settings.
    /// </summary>
    [Serializable]
    public sealed class DataSerializationException : Exception
    {
        /// <summary>
        /// Creates the exception with a message and the failure that caused it.
        /// </summary>
        public DataSerializationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
