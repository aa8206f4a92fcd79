using System;
using SeldaNix.MediaClient.Protocol.DTOs;

namespace SeldaNix.MediaClient.Protocol.Events
{
    /// <summary>
    /// Provides information while a connection status disconnection of session object is reported through event handler.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class ProtocolSessionDisconnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the ProtocolSessionDisconnectReason.
        /// </summary>
        public ProtocolSessionDisconnectReason Reason { get; set; }

        /// <summary>
        /// The reason is required when the event args are built, so a disconnect is never reported
        /// without one.
        /// </summary>
        public ProtocolSessionDisconnectedEventArgs(ProtocolSessionDisconnectReason reason)
        {
            Reason = reason;
        }
    }
}
