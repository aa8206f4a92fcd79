using System;
using SeldaNix.MediaFacade.Events;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Represents an interface for MediaStreamManagerEventSource.
    /// </summary>
    public interface IMediaStreamManagerEventSource : IEventSource
    {
        /// <summary>
        /// Occurs when IMediaStreamEventSource for MediaStreamKey is attached.
        /// Subscribers can receive those events by listening to this event.
        /// </summary>
        event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;

        /// <summary>
        /// Occurs when IMediaStreamEventSource for MediaStreamKey is detached.
        /// Subscribers can receive those events by listening to this event.
        /// </summary>
        event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;
    }
}
