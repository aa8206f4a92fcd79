using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.VideoShare.Player.DTOs;
using SeldaNix.VideoShare.Player.Events;
using SeldaNix.VideoShare.Player.Interfaces;
using System;

namespace SeldaNix.VideoShare.Player
{
    /// <summary>
    /// Signaler over the media client's video share session. The session's play, pause, open and
    /// close commands are passed on with the session manager as sender; <see cref="Sync"/> passes on
    /// the session's current state with the synchronizer itself as sender.
    /// </summary>
    internal sealed class Synchronizer : ISignaler, IDisposable
    {
        #region Fields

        private readonly ILogger logger = new LazyLogger<Synchronizer>("VSS:Player:Synchronizer");
        private readonly IVideoShareSessionManager session;

        #endregion

        #region Methods and Constructors

        /// <summary>
        /// Creates an instance listening to the given video share session.
        /// </summary>
        /// <param name="session">The media client's video share session manager.</param>
        internal Synchronizer(IVideoShareSessionManager session)
        {
            this.session = session ?? throw new ArgumentNullException(nameof(session));
            session.Open += OnOpen;
            session.Close += OnClose;
            session.Play += OnPlay;
            session.Pause += OnPause;
            logger.Info("Created");
        }

        /// <summary>
        /// Raises the session's current play state, so a player corrects its position to it.
        /// </summary>
        internal void Sync()
        {
            var position = TimeSpan.FromSeconds(session.Position);
            if (session.State == VideoShareSessionState.Playing)
            {
                PlayChanged?.Invoke(this, new PlayEventArgs(PlayStatus.Playing, position, Duration));
            }
            else if (session.State == VideoShareSessionState.Paused)
            {
                PlayChanged?.Invoke(this, new PlayEventArgs(PlayStatus.Paused, position, Duration));
            }
        }

        /// <summary>
        /// Stops listening to the session.
        /// </summary>
        public void Dispose()
        {
            session.Open -= OnOpen;
            session.Close -= OnClose;
            session.Play -= OnPlay;
            session.Pause -= OnPause;
        }

        private void OnOpen(object sender, VideoShareSessionOpenEventArgs e)
        {
            Source = e?.HlsUrl?.AbsoluteUri;
            Started?.Invoke(sender, new PlayEventArgs(PlayStatus.Stopped, TimeSpan.Zero, Duration));
        }

        private void OnClose(object sender, VideoShareSessionCloseEventArgs e)
        {
            Stopped?.Invoke(sender, new StoppedEventArgs());
        }

        private void OnPlay(object sender, VideoShareSessionPlayEventArgs e)
        {
            PlayChanged?.Invoke(sender, new PlayEventArgs(PlayStatus.Playing, TimeSpan.FromSeconds(e?.Position ?? 0), Duration));
        }

        private void OnPause(object sender, VideoShareSessionPauseEventArgs e)
        {
            PlayChanged?.Invoke(sender, new PlayEventArgs(PlayStatus.Paused, TimeSpan.FromSeconds(e?.Position ?? 0), Duration));
        }

        #endregion

        #region Properties and Events

        /// <summary>
        /// Gets or sets the length of the shared video, carried by the signals.
        /// </summary>
        internal TimeSpan Duration { get; set; }

        /// <inheritdoc />
        public string Source { get; private set; }

        /// <inheritdoc />
        public event EventHandler<PlayEventArgs> Started;

        /// <inheritdoc />
        public event EventHandler<StoppedEventArgs> Stopped;

        /// <inheritdoc />
        public event EventHandler<PlayEventArgs> PlayChanged;

        /// <inheritdoc />
        public event EventHandler<VolumeEventArgs> VolumeChanged { add { } remove { } }

        #endregion
    }
}
