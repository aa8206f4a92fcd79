/*
 * Declares the start, stop, play-change and volume-change events and the Source string that a
 * signaler exposes.
 */
using SeldaNix.VideoShare.Player.Events;
using System;

namespace SeldaNix.VideoShare.Player.Interfaces
{
    internal interface ISignaler
    {
        event EventHandler<PlayEventArgs> Started;
        event EventHandler<StoppedEventArgs> Stopped;
        event EventHandler<PlayEventArgs> PlayChanged;
        event EventHandler<VolumeEventArgs> VolumeChanged;

        string Source { get; }
    }
}
