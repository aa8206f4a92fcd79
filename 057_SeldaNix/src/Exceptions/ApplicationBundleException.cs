using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SeldaNix.Exceptions
{
    /// <summary>
    /// ApplicationBundle Exception class
    /// </summary>
    [Serializable]
    public class ApplicationBundleException : Exception
    {
        /// <summary>
        /// Construct
        /// </summary>
        public ApplicationBundleException()
        {
        }

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="message"></param>
        public ApplicationBundleException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        public ApplicationBundleException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ApplicationBundleException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Get Object Data
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The override only adds the serialization permission demand. The class has no fields
            // of its own, so the base stores all state. The protected constructor above is the one
            // used when an instance is deserialized.
            base.GetObjectData(info, context);
        }
    }
}
