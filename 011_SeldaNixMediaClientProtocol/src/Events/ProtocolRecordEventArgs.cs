using SeldaNix.MediaClient.Protocol.DTOs;
using System;

namespace SeldaNix.MediaClient.Protocol.Events
{
    /// <summary>
    /// Provides information while an entry is made into session's history through event handler.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public sealed class ProtocolRecordEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the protocol record.
        /// </summary>
        public IProtocolRecord Record { get; set; }
    }
}
