using System;

namespace SeldaNix.VideoShare.Player.Events
{
    /// <summary>
    /// Playback has stopped.
    /// </summary>
    internal class StoppedEventArgs : EventArgs
    {
    }
}
