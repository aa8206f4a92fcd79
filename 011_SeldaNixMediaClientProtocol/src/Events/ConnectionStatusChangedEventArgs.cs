using SeldaNix.MediaClient.Protocol.DTOs;
using System;

namespace SeldaNix.MediaClient.Protocol.Events
{
    /// <summary>
    /// Provides information while a connection status change of session object is reported through event handler.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class ConnectionStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStatusChangedEventArgs" /> class.
        /// </summary>
        /// <param name="oldStatus">The old status of the session service.</param>
        /// <param name="newStatus">The new status of the session service.</param>
        public ConnectionStatusChangedEventArgs(
            ProtocolSessionConnectionStatus oldStatus, ProtocolSessionConnectionStatus newStatus)
        {
            // Both states are kept, so handlers can react to a particular transition, such as one
            // state moving to another, rather than only to the state that was reached.
            this.OldStatus = oldStatus;
            // The properties have public setters, so a handler can change what later handlers of
            // the same event see.
            this.NewStatus = newStatus;
        }

        /// <summary>
        /// Gets or sets the previous session service status.
        /// </summary>
        /// <value>The old connection status.</value>
        public ProtocolSessionConnectionStatus OldStatus { get; set; }

        /// <summary>
        /// Gets or sets the next session service status.
        /// </summary>
        /// <value>The new connection status.</value>
        public ProtocolSessionConnectionStatus NewStatus { get; set; }
    }
}
