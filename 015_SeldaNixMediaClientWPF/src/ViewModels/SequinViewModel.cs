namespace SeldaNix.MediaClient.WPF.ViewModels
{
    #region Imports

    using SeldaNix.Logging;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.WPF.DTOs;
    using SeldaNix.MediaClient.WPF.Utilities;
    using global::System;
    using global::System.Collections.ObjectModel;
    using global::System.Diagnostics.CodeAnalysis;
    using SeldaNix.MediaClient.Interfaces;
    using global::System.Windows.Data;
    using global::System.Linq;

    #endregion Imports

    /// <summary>
    /// SequinViewModel
    /// </summary>
    public class SequinViewModel : PropertyChangedBase
    {
        #region Member Variables

        /// <summary>
        /// The maximum number of remote video streams that can be present at once in Constant Presence mode.
        /// </summary>
        private const int MaxConstantPresenceCount = 16;

        /// <summary>
        /// The maximum number of remote video streams that can be present at once in Continuous Presence mode.
        /// </summary>
        private const int MaxContinuousPresenceCount = 6;

        /// <summary>
        /// The maximum number of remote video streams that can be present at once in Filmstrip mode.
        /// </summary>
        private const int MaxFilmStripCount = 6;

        /// <summary>
        /// The layout mode.
        /// </summary>
        private LayoutMode layoutMode;

        /// <summary>
        /// The current limit of remote streams in a given layout mode.
        /// </summary>
        private int currentLimit;

        /// <summary>
        /// A flag indicating whether or not to display diagnostics overlay or not.
        /// </summary>
        private bool showDiagnostics;

        /// <summary>
        /// A flag indicating whether or not to display signal strength indicators or not.
        /// </summary>
        private bool showSignalStrengthIndicators;

        /// <summary>
        /// The logger instance.
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// The flag indicating whether or not to display infobar.
        /// </summary>
        private bool showInfobar;

        /// <summary>
        /// The remote video list locker
        /// </summary>
        private readonly object remoteVideoListLocker = new object();

        #endregion Member variables

        #region Constructors 

        /// <summary>
        /// Initializes a new instance of the <see cref="SequinViewModel" /> class.
        /// </summary>
        public SequinViewModel()
        {
            // Initialize resources used for the remote video collection
            this.RemoteVideoList = new ObservableCollection<MediaStreamViewModel>();

            // Enable sync lock on the remote stream collection
            BindingOperations.EnableCollectionSynchronization(this.RemoteVideoList, remoteVideoListLocker);

            // Note: Setting the source on the source in the XAML does not work. You cannot remove items
            // because the underlying source is actually a second instance that is a CLONE of the underlying
            // source. To workaround this issue, we need to initialize the source in code and that works
            this.RemoteVideoSource = new CollectionViewSource { Source = this.RemoteVideoList };

            // setup view and custom sort
            var view = (ListCollectionView)this.RemoteVideoSource.View;
            // This comparer decides the display order of the tiles that pass the filter. Which
            // tiles pass depends on the filter's own StreamIndex ranking.
            view.CustomSort = new StreamComparer();

            // This goes through the property rather than the field so the setter assigns
            // currentLimit. The setter only does this when the value differs from the field's
            // current value.
            this.LayoutMode = LayoutMode.ContinuousPresence;

            // The filter is attached after LayoutMode is set, so the refresh in that setter runs
            // with no filter. currentLimit is read at filter time, so later limit changes take
            // effect only after a Refresh.
            view.Filter = vm =>
                {
                    // The filter ranks every stream by StreamIndex across the whole list, so the
                    // visible tiles are the lowest currentLimit indexes, whatever order they were
                    // added in. For example, with eight streams in Continuous Presence (limit 6),
                    // ranks 0 to 5 are shown and the two highest indexes are hidden. A view model
                    // not in the list gets -1 and is hidden. Each evaluation sorts the full list
                    // again.
                    int index = this.RemoteVideoList.OrderBy(s => s.StreamIndex).ToList().IndexOf(vm as MediaStreamViewModel);
                    return index >= 0 && index < this.currentLimit;
                };

            // setup logger
            logger = LoggerFactory.GetLogger("SequinViewModel");
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the remote video list.
        /// </summary>
        /// <value>The remote video list.</value>
        public ObservableCollection<MediaStreamViewModel> RemoteVideoList { get; }

        /// <summary>
        /// Gets the remote video source.
        /// </summary>
        /// <value>The remote video source.</value>
        public CollectionViewSource RemoteVideoSource { get; }

        /// <summary>
        /// Gets or sets the type of the layout.
        /// </summary>
        /// <value>The type of the layout.</value>
        public LayoutMode LayoutMode
        {
            get
            {
                return this.layoutMode;
            }

            set
            {
                // The limit and the view are only touched when the mode actually changes.
                if (this.SetProperty(ref this.layoutMode, value))
                {
                    // Any mode other than the two named ones, including Filmstrip, falls back to
                    // the Filmstrip limit.
                    switch (value)
                    {
                        case LayoutMode.ConstantPresence:
                            this.currentLimit = MaxConstantPresenceCount;
                            break;

                        case LayoutMode.ContinuousPresence:
                            this.currentLimit = MaxContinuousPresenceCount;
                            break;

                        default:
                            this.currentLimit = MaxFilmStripCount;
                            break;
                    }

                    // The view does not re-run its filter when currentLimit changes, so it is
                    // refreshed here. Otherwise the old tile count would stay until the next add.
                    this.RemoteVideoSource.View.Refresh();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to ignore (hide) signal strength indicator.
        /// </summary>
        public bool ShowSignalStrengthIndicators
        {
            get
            {
                return this.showSignalStrengthIndicators;
            }

            set
            {
                if (this.SetProperty(ref this.showSignalStrengthIndicators, value))
                {
                    this.EnableSignalStrengthIndicators(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the info bar.
        /// </summary>
        public bool ShowInfobar
        {
            get
            {
                return this.showInfobar;
            }

            set
            {
                if (this.SetProperty(ref this.showInfobar, value))
                {
                    this.EnableInfobar(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show diagnostics.
        /// </summary>
        public bool ShowDiagnostics
        {
            get
            {
                return this.showDiagnostics;
            }

            set
            {
                if (this.SetProperty(ref this.showDiagnostics, value))
                {
                    this.EnableDiagnostics(value);
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Adds the stream.
        /// </summary>
        /// <param name="mediaStream">The media stream.</param>
        /// <exception cref="ArgumentNullException">mediaStream</exception>
        public void AddStream(IMediaStream mediaStream)
        {
            if (mediaStream == null)
            {
                throw new ArgumentNullException(nameof(mediaStream), "MediaStream argument is required!");
            }

            // The defaults are the stream key as the speaker name, signal level 4, an unmuted mic
            // icon, and the current indicator and info bar settings.
            this.AddStream(
                mediaStream, 
                mediaStream.StreamKey.ToString(), 
                this.ShowSignalStrengthIndicators, 
                4,
                MicIconMode.Unmuted,
                this.ShowInfobar);
        }
        
        /// <summary>
        /// Adds the stream.
        /// </summary>
        /// <param name="mediaStream">The media stream.</param>
        /// <param name="speakerName">Name of the speaker.</param>
        /// <param name="signalStrengthLevel">The signal strength level.</param>
        /// <param name="micIconMode">The mic icon mode.</param>
        /// <param name="showInfobar">if set to <c>true</c> [show infobar].</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1500:Variable names should not match field names", Justification = "Allowed")]
        public void AddStream(IMediaStream mediaStream, string speakerName, int signalStrengthLevel, MicIconMode micIconMode, bool showInfobar)
        {
            // The signal strength indicator visibility always follows the current view-level
            // setting in this overload.
            this.AddStream(mediaStream, speakerName, this.ShowSignalStrengthIndicators, signalStrengthLevel, micIconMode, showInfobar);
        }

        /// <summary>
        /// Adds the stream.
        /// </summary>
        /// <param name="mediaStream">The media stream.</param>
        /// <param name="speakerName">Name of the speaker.</param>
        /// <param name="showSignalStrengthIndicator">if set to <c>true</c> [show signal strength indicator].</param>
        /// <param name="signalStrengthLevel">The signal strength level.</param>
        /// <param name="micIconMode">The mic icon mode.</param>
        /// <param name="showInfobar">if set to <c>true</c> [show infobar].</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposed Async")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:Variable names should not match field names", Justification = "Allowed")]
        public void AddStream(IMediaStream mediaStream, string speakerName, bool showSignalStrengthIndicator, int signalStrengthLevel, MicIconMode micIconMode, bool showInfobar)
        {
            if (mediaStream == null)
            {
                this.logger.Error("Failed to add remote stream - The media stream was not specified.");
                throw new ArgumentNullException(nameof(mediaStream), "Failed to add remote stream - The media stream argument is required!");
            }

            var streamKey = mediaStream.StreamKey;
            // Only video streams are accepted. Any other type throws after being logged.
            if (mediaStream.StreamType != MediaClient.DTOs.MediaStreamType.Video)
            {
                this.logger.Error($"Failed to add remote stream [{streamKey}] - The media stream type is invalid.");
                throw new ArgumentException("Failed to add remote stream - Invalid media stream type", nameof(mediaStream));
            }

            var frameFormat = mediaStream.StreamInfo.VideoFrameFormat;
            // A stream with a zero width or height is dropped silently. Unlike the other checks
            // below and above, it is neither logged nor thrown as an error.
            if (frameFormat.Width == 0 || frameFormat.Height == 0)
            {
                return; // Abort stream add due to invalid frame format
            }

            // The key is checked after the frame format, so an invalid key on a stream with a
            // zero-size frame is not reported.
            if (!streamKey.IsValid())
            {
                this.logger.Error($"Failed to add remote stream [{streamKey}] - Invalid media stream key");
                throw new ArgumentException("Failed to add remote stream - Invalid media stream key", nameof(mediaStream));
            }

            // A stream key that is already present is logged and ignored, so adding the same
            // stream twice leaves a single tile.
            if (this.HasStream(streamKey))
            {
                this.logger.Warn($"The stream [{streamKey}] is already attached");
                return;
            }

            // This is the same lock that was registered with EnableCollectionSynchronization.
            // Mutations here are serialized with the binding engine's reads of the collection.
            lock (this.remoteVideoListLocker)
            {
                var viewModel = new SeldaNixViewModel(mediaStream)
                    {
                        StretchMode = System.Windows.Media.Stretch.Uniform,
                        ShowSignalStrengthIndicator = showSignalStrengthIndicator,
                        SignalStrengthLevel = signalStrengthLevel,
                        ShowInfoBar = showInfobar,
                        ShowDiagnostics = this.ShowDiagnostics,
                        SpeakerName = speakerName,
                        AudioIndicatorMode = micIconMode
                    };

                // The new tile takes its diagnostics flag from the current setting, so it matches
                // tiles switched on earlier.
                this.RemoteVideoList.Add(viewModel);

                // After an add, the view is refreshed so the filter re-ranks every tile. A new
                // stream with a low StreamIndex can push an existing tile past the layout limit
                // and hide it.
                this.RemoteVideoSource.View.Refresh();

                // Start is called only after the view model is in the list and the view has been
                // refreshed.
                viewModel.Start();

            this.logger.Info($"The remote stream [{streamKey}] has been added.");
            }
        }

        /// <summary>
        /// Removes the stream.
        /// </summary>
        /// <param name="streamInfo">The stream information.</param>
        public void RemoveStream(MediaClient.DTOs.MediaStreamInfo streamInfo)
        {
            // A null argument here is logged as a warning and ignored rather than thrown, unlike
            // AddStream.
            if (streamInfo == null)
            {
                this.logger.Warn("Failed to remove remote stream - The stream information was not specified.");
                return;
            }

            var streamKey = streamInfo.StreamKey;
            var streamViewModel = this.FindStream(streamKey);
            // Removing a stream that is not present is a logged no-op, so repeated removals are
            // harmless.
            if (streamViewModel == null)
            {
                this.logger.Warn($"Failed to remove the remote stream [{streamKey}] - Stream Not Found!");
                return;
            }

            lock (this.remoteVideoListLocker)
            {
                // The view model is removed from the collection before it is disposed, so the view
                // stops showing it before its resources are released.
                this.RemoteVideoList.Remove(streamViewModel);

                streamViewModel.Dispose();

                this.logger.Info($"The remote stream [{streamKey}] has been removed.");
            }
        }

        /// <summary>
        /// Removes all streams.
        /// </summary>
        public void RemoveAllStreams()
        {
            lock (this.remoteVideoListLocker)
            {
                // Every tile is disposed before the list is cleared. The null-conditional call
                // skips any null entry.
                foreach (var remoteVideo in this.RemoteVideoList)
                {
                    remoteVideo?.Dispose();
                }

                // Clear raises a single reset notification instead of one removal per tile.
                this.RemoteVideoList.Clear();
            }
        }

        /// <summary>
        /// Enables the diagnostics.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableDiagnostics(bool enable)
        {
            lock (this.remoteVideoListLocker)
            {
                foreach (var streamViewModel in this.RemoteVideoList)
                {
                    // This applies to every tile regardless of its concrete type. The signal
                    // strength and info bar switches below only reach SeldaNixViewModel tiles.
                    streamViewModel.ShowDiagnostics = enable;
                }
            }
        }

        /// <summary>
        /// Enables or disables the signal strength indicators.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableSignalStrengthIndicators(bool enable)
        {
            lock (this.remoteVideoListLocker)
            {
                // Only SeldaNixViewModel tiles carry the indicator flag. Other
                // MediaStreamViewModel types in the list are skipped.
                foreach (var streamViewModel in this.RemoteVideoList.OfType<SeldaNixViewModel>())
                {
                    streamViewModel.ShowSignalStrengthIndicator = enable;
                }
            }
        }

        /// <summary>
        /// Enables or disables infobar.
        /// </summary>
        /// <param name="show">if set to <c>true</c> [enable].</param>
        private void EnableInfobar(bool show)
        {
            lock (this.remoteVideoListLocker)
            {
                // Only SeldaNixViewModel tiles are affected. New tiles pick up the current value
                // when they are created in AddStream.
                foreach (var streamViewModel in this.RemoteVideoList.OfType<SeldaNixViewModel>())
                {
                    streamViewModel.ShowInfoBar = show;
                }
            }
        }

        /// <summary>
        /// Determines whether the collection has the specified stream
        /// </summary>
        /// <param name="streamKey">The stream key.</param>
        /// <returns><c>true</c> if it has the stream; <c>false</c> otherwise.</returns>
        private bool HasStream(MediaClient.DTOs.MediaStreamKey streamKey)
        {
            lock (this.remoteVideoListLocker)
            {
                // The key comparison uses the == operator defined for MediaStreamKey.
                return this.RemoteVideoList.Any(x => x.StreamKey == streamKey);
            }
        }

        /// <summary>
        /// Finds the stream associated the specified stream key.
        /// </summary>
        /// <param name="streamKey">The stream key.</param>
        /// <returns>MediaStreamViewModel.</returns>
        private MediaStreamViewModel FindStream(MediaClient.DTOs.MediaStreamKey streamKey)
        {
            lock (this.remoteVideoListLocker)
            {
                // This returns null when no tile has the key. RemoveStream treats that as not
                // found.
                return this.RemoteVideoList.FirstOrDefault(x => x.StreamKey == streamKey);
            }
        }

        #endregion Methods
    }
}
