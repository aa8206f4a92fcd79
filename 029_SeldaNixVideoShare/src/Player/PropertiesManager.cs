using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.VideoShare.Player.DTOs;
using System;
using System.Collections.Generic;

namespace SeldaNix.VideoShare.Player
{
    /// <summary>
    /// Properties manager for player controller.
    /// </summary>
    internal class PropertiesManager
    {
        /// <summary>
        /// Gets MediaClient instance.
        /// </summary>
        public IMediaClientProxy MediaClient { get; private set; }

        /// <summary>
        /// Gets ActiveSession instance.
        /// </summary>
        public IActiveSessionManager ActiveSession { get; private set; }

        /// <summary>
        /// Gets VideoFileInfo list.
        /// </summary>
        public List<VideoFileInfo> VideoFiles { get; set; }

        /// <summary>
        /// Gets content Id.
        /// </summary>
        public long ContentId { get; private set; }

        /// <summary>
        /// Gets player mode.
        /// </summary>
        public PlayerMode Mode { get; private set; } = PlayerMode.Undefined;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="mediaClientLocator">Media client locator.</param>
        /// <param name="activeSessionManager">Active session manager.</param>
        public PropertiesManager(IMediaClientLocator mediaClientLocator, IActiveSessionManager activeSessionManager)
        {
            // The locator is checked explicitly because it is dereferenced on the next line. The
            // session manager is checked inline.
            if (mediaClientLocator == null)
            {
                throw new ArgumentNullException(nameof(mediaClientLocator));
            }

            // The media client is resolved once here and kept for the manager's lifetime.
            this.MediaClient = mediaClientLocator.GetMediaClient();
            this.ActiveSession = activeSessionManager ?? throw new ArgumentNullException(nameof(activeSessionManager));
        }

        /// <summary>
        /// Parses configuration object to properties.
        /// </summary>
        /// <param name="config">Configuration object.</param>
        public void ParseConfig(PlayerConfig config)
        {
            // Mode is parsed first. A null mode throws before VideoFiles or ContentId change, so
            // they keep the previous config's values.
            SetMode(config.Mode);
            VideoFiles = config.VideoFilesList;
            ContentId = config.ContentId;
        }

        private void SetMode(string mode)
        {
            // The comparison ignores case and culture. Any other string gives Undefined, which
            // MakeController rejects.
            if (mode.ToUpperInvariant() == "WATCHER")
            {
                Mode = PlayerMode.Watcher;
            }
            else if (mode.ToUpperInvariant() == "PRESENTER")
            {
                Mode = PlayerMode.Presenter;
            }
            else
            {
                Mode = PlayerMode.Undefined;
            }
        }
    }
}
