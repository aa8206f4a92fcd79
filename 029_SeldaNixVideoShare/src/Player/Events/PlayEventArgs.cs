using SeldaNix.VideoShare.Player.DTOs;
using System;

namespace SeldaNix.VideoShare.Player.Events
{
    /// <summary>
    /// A start or a change of playback: the new status, where the video is, and how long it is.
    /// </summary>
    internal class PlayEventArgs : EventArgs
    {
        internal PlayEventArgs(PlayStatus status, TimeSpan currentPosition, TimeSpan duration)
        {
            Status = status;
            CurrentPosition = currentPosition;
            Duration = duration;
        }

        public PlayStatus Status { get; }

        public TimeSpan CurrentPosition { get; }

        public TimeSpan Duration { get; }
    }
}
