/*
 * Exception type for logging configuration failures: its constructors pass the message and inner
 * exception to Exception, and the serialization constructor and GetObjectData defer fully to the
 * base class.
 */
#region References

using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

#endregion

namespace SeldaNix.Logging.Exceptions
{
    //  see https://docs.microsoft.com/en-us/dotnet/standard/exceptions/how-to-create-user-defined-exceptions for documentation
    [Serializable]
    public class LogConfigurationException : Exception
    {
        #region Constructors

        //
        // User-defined exceptions are expected to provide at least the standard
        // four constructors shown here.
        //
        public LogConfigurationException()
        {
        }

        public LogConfigurationException(string message)
            : base(message)
        {
        }

        public LogConfigurationException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Used when the exception is deserialized; the base restores the message and inner
        /// exception from info.
        /// </summary>
        protected LogConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        /// <summary>
        /// Callers must hold serialization-formatter permission before the data is written.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The class adds no fields, so the base data is all that is stored.
            base.GetObjectData(info, context);
        }
    }
}
