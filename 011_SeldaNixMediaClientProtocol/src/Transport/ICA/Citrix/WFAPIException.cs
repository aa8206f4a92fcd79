/*
 * Raised by the WFAPI wrapper when a native call fails. The two-argument constructor appends the
 * Win32 error to the message, as in "WFVirtualChannelOpen failed.(Error=5)", and exposes the code
 * through LastError. The other constructors leave LastError at 0.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SeldaNix.MediaClient.Protocol.Transport.ICA.Citrix
{
    [Serializable]
    public class WFAPIException : Exception
    {
        private int lastError;

        public WFAPIException(string message, int lastError)
            : base(message + "(Error=" + lastError.ToString() + ")")
        {
            this.lastError = lastError;
        }

        public WFAPIException()
        {
        }

        public WFAPIException(string message)
            : base(message)
        {
        }

        public WFAPIException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected WFAPIException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            info.AddValue("lastError", this.lastError);
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public int LastError
        {
            get { return lastError; }
        }
    }
}
