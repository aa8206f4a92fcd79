using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides the implementation of the VideoShareSessionManager - responsible for downloading and synchronizing video screenshare data
    /// </summary>
    public interface IVideoShareSessionManager
    {
        /// <summary>
        /// Occurs when a video share session is opened; State reports whether a video is being
        /// shared.
        /// </summary>
        event EventHandler<VideoShareSessionOpenEventArgs> Open;
        /// <summary>
        /// Occurs when the video share session is closed.
        /// </summary>
        event EventHandler<VideoShareSessionCloseEventArgs> Close;
        /// <summary>
        /// Occurs when playback of the shared video starts.
        /// </summary>
        event EventHandler<VideoShareSessionPlayEventArgs> Play;
        /// <summary>
        /// Occurs when playback of the shared video is paused.
        /// </summary>
        event EventHandler<VideoShareSessionPauseEventArgs> Pause;

        /// <summary>
        /// Gets the status of if the video is being shared
        /// </summary>
        VideoShareSessionState State { get; }

        /// <summary>
        /// The current timestamp of the video
        /// </summary>
        double Position { get; }
    }
}
