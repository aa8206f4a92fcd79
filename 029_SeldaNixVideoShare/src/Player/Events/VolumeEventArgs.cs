using System;

namespace SeldaNix.VideoShare.Player.Events
{
    /// <summary>
    /// The player's volume has changed.
    /// </summary>
    internal class VolumeEventArgs : EventArgs
    {
    }
}
