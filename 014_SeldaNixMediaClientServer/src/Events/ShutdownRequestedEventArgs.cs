using System;
using SeldaNix.MediaClient.Server.DTOs;

namespace SeldaNix.MediaClient.Server.Events
{
    /// <summary>
    /// Defines the shut down event arguments for the application controller
    /// </summary>
    public sealed class ShutdownRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Shut down parameters retrieved from the message
        /// </summary>
        public ShutdownParams Params { get; set; }
    }
}
