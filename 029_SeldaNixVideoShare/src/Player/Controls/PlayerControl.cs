/*
 * Provides the WPF view that the controllers drive. Every media operation goes through
 * Dispatcher.Invoke, so callers on any thread block until the UI thread has run it. The media
 * element reports opening as Started, with status Stopped, the current position and the natural
 * duration, and reports reaching the end as Stopped. PlayChanged and VolumeChanged accept handlers
 * but never raise them. The buttons never touch playback; each only raises an event carrying its
 * reason.
 */
using SeldaNix.VideoShare.Modules.DTOs;
using SeldaNix.VideoShare.Modules.Helpers;
using SeldaNix.VideoShare.Player.DTOs;
using SeldaNix.VideoShare.Player.Events;
using SeldaNix.VideoShare.Player.Interfaces;
using System;
using System.Windows.Controls;

namespace SeldaNix.VideoShare.Player.Controls
{
    /// <summary>
    /// The video share player view: a media element that the controllers drive, and the action
    /// buttons, which only tell script which of them was clicked.
    /// </summary>
    internal sealed class PlayerControl : UserControl, ISignaler, IDisposable
    {
        /// <summary>
        /// In manual mode the element plays, pauses and stops only through the calls below, not by
        /// being loaded or unloaded.
        /// </summary>
        private readonly MediaElement media = new MediaElement
        {
            LoadedBehavior = MediaState.Manual,
            UnloadedBehavior = MediaState.Manual,
        };

        /// <summary>
        /// Creates the view.
        /// </summary>
        public PlayerControl()
        {
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(MakeButton("Play", PlayerEventReason.PlayClicked));
            buttons.Children.Add(MakeButton("Cancel", PlayerEventReason.CancelClicked));
            buttons.Children.Add(MakeButton("Replay", PlayerEventReason.ReplayClicked));
            buttons.Children.Add(MakeButton("Resume", PlayerEventReason.ResumeClicked));
            buttons.Children.Add(MakeButton("Pause", PlayerEventReason.PauseClicked));
            buttons.Children.Add(MakeButton("Stop sharing", PlayerEventReason.StopSharingClicked));
            DockPanel.SetDock(buttons, Dock.Bottom);
            // The media element is added last, so the DockPanel fills the space above the
            // bottom-docked buttons with it.
            Content = new DockPanel { Children = { buttons, media } };
            // When NaturalDuration has no TimeSpan, Started reports a duration of zero.
            media.MediaOpened += (s, e) => Started?.Invoke(this, new PlayEventArgs(PlayStatus.Stopped, media.Position,
                media.NaturalDuration.HasTimeSpan ? media.NaturalDuration.TimeSpan : TimeSpan.Zero));
            media.MediaEnded += (s, e) => Stopped?.Invoke(this, new StoppedEventArgs());
        }

        /// <inheritdoc />
        public string Source => media.Source?.AbsoluteUri;

        /// <inheritdoc />
        public event EventHandler<PlayEventArgs> Started;

        /// <inheritdoc />
        public event EventHandler<StoppedEventArgs> Stopped;

        /// <inheritdoc />
        public event EventHandler<PlayEventArgs> PlayChanged { add { } remove { } }

        /// <inheritdoc />
        public event EventHandler<VolumeEventArgs> VolumeChanged { add { } remove { } }

        /// <summary>
        /// Opens a video, keeping the current position.
        /// </summary>
        internal void Open(Uri source) => Dispatcher.Invoke(() =>
        {
            // The position is read before Source changes and written back after, so switching to
            // another file of the same video keeps its place.
            var position = media.Position;
            media.Source = source;
            media.Position = position;
        });

        internal void Play(TimeSpan position) => Dispatcher.Invoke(() =>
        {
            // Seeks before playing, so playback starts at the requested point.
            media.Position = position;
            media.Play();
        });

        internal void Pause(TimeSpan position) => Dispatcher.Invoke(() =>
        {
            // Pauses first and then seeks, so the frame shown is the one at the given position.
            media.Pause();
            media.Position = position;
        });

        internal void AdjustVideo(TimeSpan position) => Dispatcher.Invoke(() => media.Position = position);

        internal void Stop() => Dispatcher.Invoke(() => media.Stop());

        internal void Mute(bool isMuted) => Dispatcher.Invoke(() => media.IsMuted = isMuted);

        /// <summary>
        /// Disabling sets the volume to zero, and enabling restores a fixed 0.5 rather than the
        /// earlier volume.
        /// </summary>
        internal void DisableVolume(bool isDisabled) => Dispatcher.Invoke(() => media.Volume = isDisabled ? 0 : 0.5);

        /// <summary>
        /// Makes an action button that raises the player event with its reason; stop sharing also
        /// requests the stop of the share.
        /// </summary>
        private static Button MakeButton(string text, PlayerEventReason reason)
        {
            var button = new Button { Content = text };
            button.Click += (s, e) =>
            {
                // Every button raises its reason; only stop sharing also requests that the share
                // stop.
                EventAggregator.RaiseMixPanelEvent(reason);
                if (reason == PlayerEventReason.StopSharingClicked)
                {
                    EventAggregator.RaiseStopSharingRequested();
                }
            };
            return button;
        }

        /// <summary>
        /// Closes the video.
        /// </summary>
        public void Dispose() => Dispatcher.Invoke(() => media.Close());
    }
}
