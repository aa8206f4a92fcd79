/*
 * Holds the plumbing that player controllers share. A subclass constructor calls
 * ConstructPlayback, which subscribes the subclass's five handlers to the session signaler and the
 * player view. When video files are configured, it also starts a local proxy and opens the first
 * file through it. The bandwidth controller may later raise a file index, and the player then
 * reopens on that file's proxy address. Setting Status to Playing starts the bandwidth watch and
 * any other value stops it. Dispose removes the subscriptions and disposes the watch before the
 * proxy.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoShare.Player.Controls;
using SeldaNix.VideoShare.Player.DTOs;
using SeldaNix.VideoShare.Player.Events;
using System;

namespace SeldaNix.VideoShare.Player
{
    /// <summary>
    /// Base of the player controllers: joins the player view, the video share session's signaler
    /// and the bandwidth controller that picks the file to play.
    /// </summary>
    internal abstract class ControllerBase : IDisposable
    {
        #region Fields

        /// <summary>
        /// Not readonly and never set here; the subclass constructor assigns it.
        /// </summary>
        protected ILogger logger;
        protected readonly PropertiesManager properties;
        protected readonly PlayerControl player;
        /// <summary>
        /// Null until ConstructPlayback runs, which is why Dispose checks it.
        /// </summary>
        protected Synchronizer signaler;

        /// <summary>
        /// This and bandwidth stay null when no video files are configured, hence the
        /// null-conditional calls in Dispose and Status.
        /// </summary>
        private Proxy proxy;
        private BandwidthController bandwidth;
        private PlayStatus status = PlayStatus.Idle;

        #endregion

        #region Methods and Constructors

        protected ControllerBase(PropertiesManager properties, PlayerControl player)
        {
            this.properties = properties ?? throw new ArgumentNullException(nameof(properties));
            this.player = player ?? throw new ArgumentNullException(nameof(player));
        }

        /// <summary>
        /// Listens to the session and the player, and opens the configured video through the proxy.
        /// </summary>
        protected void ConstructPlayback()
        {
            signaler = new Synchronizer(properties.MediaClient.CollaborationManager.VideoShareSessionManager);
            signaler.Started += Signaler_StartedImpl;
            signaler.PlayChanged += Signaler_PlayChangedImpl;
            signaler.Stopped += Signaler_StoppedImpl;
            player.Started += Player_StartedImpl;
            player.Stopped += Player_StoppedImpl;

            var files = properties.VideoFiles;
            if (files != null && files.Count > 0)
            {
                proxy = new Proxy();
                // Index 0 matches the file opened below, the first entry of the list.
                bandwidth = new BandwidthController(proxy, files, 0);
                // The index is a position in files. Open keeps the current position, so a switch
                // resumes at the same point of the video.
                bandwidth.BandwidthIncreased += (s, index) => player.Open(proxy.GetProxyUri(files[index].File));
                player.Open(proxy.GetProxyUri(files[0].File));
            }
        }

        /// <summary>
        /// Stops listening, and stops the bandwidth watch and the proxy.
        /// </summary>
        public virtual void Dispose()
        {
            if (signaler != null)
            {
                signaler.Started -= Signaler_StartedImpl;
                signaler.PlayChanged -= Signaler_PlayChangedImpl;
                signaler.Stopped -= Signaler_StoppedImpl;
                signaler.Dispose();
            }

            player.Started -= Player_StartedImpl;
            player.Stopped -= Player_StoppedImpl;
            // The bandwidth controller is disposed before the proxy it was built on.
            bandwidth?.Dispose();
            proxy?.Dispose();
        }

        protected abstract void Player_StartedImpl(object sender, PlayEventArgs e);

        protected abstract void Player_StoppedImpl(object sender, StoppedEventArgs e);

        protected abstract void Signaler_StartedImpl(object sender, PlayEventArgs e);

        protected abstract void Signaler_PlayChangedImpl(object sender, PlayEventArgs e);

        protected abstract void Signaler_StoppedImpl(object sender, EventArgs e);

        #endregion

        #region Properties

        protected abstract PlayerMode Mode { get; }

        /// <summary>
        /// Gets or sets the play status; the bandwidth is watched while playing.
        /// </summary>
        protected PlayStatus Status
        {
            get { return status; }
            // Any value other than Playing, including Paused, stops the watch. Setting Playing
            // again calls Start again.
            set
            {
                status = value;
                if (value == PlayStatus.Playing)
                {
                    bandwidth?.Start();
                }
                else
                {
                    bandwidth?.Stop();
                }
            }
        }

        #endregion
    }
}
