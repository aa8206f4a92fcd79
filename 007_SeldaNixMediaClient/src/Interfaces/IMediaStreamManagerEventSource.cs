/*
 * Extends IEventSource with only the attach and detach events, two of the four events that
 * IMediaStreamManager declares.
 */
#region Using Directives

using System;
using SeldaNix.MediaClient.Events;

#endregion

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaStreamManagerEventSource : IEventSource
    {
        #region Events

        event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;

        event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;

        #endregion
    }
}
