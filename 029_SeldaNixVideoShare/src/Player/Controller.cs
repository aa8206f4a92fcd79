using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Interfaces;
using System;
using SeldaNix.VideoShare.Player.Controls;
using SeldaNix.VideoShare.Player.ControllerImpl;
using SeldaNix.VideoShare.Player.DTOs;
using SeldaNix.ApplicationCore.Interfaces;

namespace SeldaNix.VideoShare.Player
{
    /// <summary>
    /// Common controller for video player.
    /// </summary>
    internal sealed class Controller : IDisposable
    {
        private readonly ILogger logger;
        private readonly PlayerControl player;
        private readonly PropertiesManager properties;

        private ControllerBase controller = null;
        private bool isHardMuted; /// muted by user => video stream is not rendered
        private bool disposedValue = false; /// To detect redundant calls

        /// <summary>
        /// Gets player control.
        /// </summary>
        internal PlayerControl View => player;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mediaClientLocator">Mediaclient locaotr.</param>
        /// <param name="activeSessionManager">Active session manager.</param>
        internal Controller(IMediaClientLocator mediaClientLocator, IActiveSessionManager activeSessionManager)
        {
            this.logger = new LazyLogger<Controller>("VSS:Player:Controller");
            this.player = new PlayerControl();
            this.properties = new PropertiesManager(mediaClientLocator, activeSessionManager);
            logger.Info("Created");
        }

        /// <summary>
        /// Sets player configuration.
        /// </summary>
        /// <param name="config">Configuration object.</param>
        internal void SetConfig(PlayerConfig config)
        {
            // The config is logged through its ToString.
            logger.Info($"New config received: {config}");

            // Failures are logged and swallowed, so the caller is not told that a config was
            // rejected.
            try
            {
                // The old controller is disposed first so that two controllers never drive the
                // same PlayerControl.
                controller?.Dispose();
                properties.ParseConfig(config);
                // This throws for the Undefined mode. The throw is caught below and leaves the
                // field holding the disposed controller.
                controller = MakeController();
                if (isHardMuted)
                {
                    player.DisableVolume(isHardMuted);
                    player.Mute(isHardMuted);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Cannot start Play: {ex}");
            }
        }

        /// <summary>
        /// Sets hard muted. When user hard muted does not render stream.
        /// </summary>
        /// <param name="isMuted"></param>
        internal void SetHardMuted(bool isMuted)
        {
            logger.Info($"HardMuted: {isMuted}");

            isHardMuted = isMuted;

            try
            {
                // With no controller yet, the flag is only stored. SetConfig applies it to the
                // player once a controller is created.
                if (controller != null)
                {
                    player.DisableVolume(isHardMuted);
                    player.Mute(isHardMuted);

                }
            }
            catch (Exception ex)
            {
                logger.Error($"Cannot set HardMuted: {ex}");
            }
        }

        // This code added to correctly implement the disposable pattern.
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (!disposedValue)
            {
                if (disposing)
                {
                    controller?.Dispose();
                    player?.Dispose();
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Disposes controller.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// This picks the implementation from the Mode parsed from the current config.
        /// </summary>
        private ControllerBase MakeController()
        {
            switch (properties.Mode)
            {
                case PlayerMode.Presenter:
                    return new PresenterController(properties, player);

                case PlayerMode.Watcher:
                    return new WatcherController(properties, player);

                default:
                    // Undefined, including any unrecognised mode string, ends up here.
                    throw new ArgumentException($"Cannot create controller for given mode: {properties.Mode}");
            }
        }
    }
}
