 /*
  * The exception the protocol builders throw when building a URL fails. It keeps the causing
  * exception as its inner exception and follows the standard serializable pattern, with a
  * serialization constructor and a GetObjectData override.
  */
 using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SeldaNix.Protocol.Exceptions
{
    [Serializable]
    public class CustomProtocolBuilderException : Exception
    {
        public CustomProtocolBuilderException()
        { }
        /// <summary>
        /// Delegates with a null inner exception.
        /// </summary>
        public CustomProtocolBuilderException(string message)
            : this( message, null )
        { }
        public CustomProtocolBuilderException(string message, Exception inner)
            : base( message, inner )
        { }
        /// <summary>
        /// Runtime serialization calls this to restore the exception from a SerializationInfo.
        /// </summary>
        protected CustomProtocolBuilderException(SerializationInfo info , StreamingContext context)
            : base( info, context )
        { }
        /// <summary>
        /// Adds no data of its own. The override only attaches the serialization-formatter
        /// permission demand before calling the base.
        /// </summary>
        [SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
        public override void GetObjectData(SerializationInfo info , StreamingContext context)
        {
            base.GetObjectData( info, context );
        }
    }
}
