using System;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Represents an interface for RdcEventSource.
    /// </summary>
    public interface IRdcEventSource : IEventSource
    {
        /// <summary>
        /// Gets or sets a callback method to notify rdc events.
        /// </summary>
        Action<int, string> RdcEventCallback { get; set; }
    }
}
