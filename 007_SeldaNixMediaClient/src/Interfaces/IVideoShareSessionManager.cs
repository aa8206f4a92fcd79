/*
 * Exposes a video share session's State and its Position as a double, together with Open, Close,
 * Play and Pause events. Play and Pause share VideoShareSessionPlaybackEventArgs, so one handler
 * method can subscribe to both.
 */
#region Using Directives

using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

#endregion

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IVideoShareSessionManager
    {
        #region Events

        event EventHandler<VideoShareSessionOpenEventArgs> Open;

        event EventHandler<VideoShareSessionCloseEventArgs> Close;

        event EventHandler<VideoShareSessionPlaybackEventArgs> Play;

        event EventHandler<VideoShareSessionPlaybackEventArgs> Pause;

        #endregion

        #region Public Properties

        VideoShareSessionState State { get; }

        double Position { get; }

        #endregion
    }
}
