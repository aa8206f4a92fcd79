using System;

namespace SeldaNix.MediaClient.Protocol.Transport
{
    /// <summary>
    /// The Error Event Args.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the Exception.
        /// </summary>
        public Exception InnerException { get; set; }
    }
}
