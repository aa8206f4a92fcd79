using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using Prism.Mvvm;

namespace SeldaNix.AppUI.ViewModels.Widget
{
    /// <summary>
    /// Manages the view model for a single media stream
    /// </summary>
    public class MediaStreamViewModel : BindableBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// THe backing field for the media screen source
        /// </summary>
        private IMediaFrameSource mediaFrameSource;

        /// <summary>
        /// THe backing field for the video frame format
        /// </summary>
        private VideoFrameFormat videoFrameFormat;

        /// <summary>
        /// THe backing field for the contributing source
        /// </summary>
        private CSRCKey contributingSource;

        /// <summary>
        /// THe backing field for fit video to view toggle
        /// </summary>
        private bool fitVideoToView = false;

        /// <summary>
        /// THe backing field for show info bar toggle
        /// </summary>
        private bool showInfoBarBar = false;

        /// <summary>
        /// THe backing field for show diagnostics toggle
        /// </summary>
        private bool showDiagnosticsBar = false;

        /// <summary>
        /// Dispose flag
        /// </summary>
        private bool disposedValue; // To detect redundant calls

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates an instance of media stream view model
        /// </summary>
        /// <param name="mediaStream"></param>
        public MediaStreamViewModel(IMediaStream mediaStream)
        {
            // Both checks run before anything is created, so a rejected stream never gets a frame
            // source made for it.
            if (mediaStream == null)
            {
                throw new ArgumentNullException(nameof(mediaStream), "THe media stream argument is required!");
            }

            if (mediaStream.StreamInfo == null)
            {
                throw new ArgumentException("THe media stream must have a valid media stream info!", nameof(mediaStream));
            }

            // The frame source is created once here and lives for the whole life of the view
            // model; Dispose clears it and nothing sets it again.
            this.mediaFrameSource = mediaStream.CreateMediaFrameSource();
            // Keeps a private deep copy so later changes to the stream's own info cannot change
            // StreamKey, StreamIndex or StreamType here; new contributors come in only through
            // Update.
            this.StreamInfo = new MediaStreamInfo(mediaStream.StreamInfo);
        }
        #endregion Constructors

        #region Destructors

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Makes Dispose idempotent: a second call does nothing, so Stop is never run twice.
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    // Stop must run while MediaFrameSource is still set, because it needs the
                    // source to unsubscribe the handler and stop it.
                    this.Stop();
                    // Clearing through the property raises a change notification, so bound views
                    // let go of the source.
                    this.MediaFrameSource = null;
                }

                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(true);
            // The class has no finalizer; this still keeps the standard pattern for derived
            // classes that may add one.
            GC.SuppressFinalize(this);
        }

        #endregion Destructors

        #region Properties

        /// <summary>
        /// Gets the stream info
        /// </summary>
        public MediaStreamInfo StreamInfo { get; }

        /// <summary>
        /// Gets the stream key
        /// </summary>
        public MediaStreamKey StreamKey => StreamInfo.MediaStreamKey;

        /// <summary>
        /// Gets the stream index
        /// </summary>
        public int StreamIndex => StreamInfo.MediaStreamIndex;

        /// <summary>
        /// Gets the stream type
        /// </summary>
        public MediaStreamType StreamType => StreamInfo.MediaStreamType;

        /// <summary>
        /// Gets or sets the media frame source
        /// </summary>
        public IMediaFrameSource MediaFrameSource
        {
            get { return this.mediaFrameSource; }
            // Only this class and derived classes can replace the source; when it is null, Start
            // throws and Stop does nothing.
            protected set { SetProperty(ref this.mediaFrameSource, value); }
        }

        /// <summary>
        /// Gets or sets the video frame format
        /// </summary>
        public VideoFrameFormat VideoFrameFormat
        {
            get { return this.videoFrameFormat; }
            set { SetProperty(ref this.videoFrameFormat, value); }
        }

        /// <summary>
        /// Gets or sets the contributing source
        /// </summary>
        public CSRCKey ContributingSource
        {
            get { return this.contributingSource; }
            set { SetProperty(ref this.contributingSource, value); }
        }

        /// <summary>
        /// Get or sets the fit video to view toggle
        /// </summary>
        public bool FitVideoToView
        {
            get { return this.fitVideoToView; }
            set { SetProperty(ref this.fitVideoToView, value); }
        }

        /// <summary>
        /// Gets or sets the show info bar
        /// </summary>
        public bool ShowInfoBar
        {
            get { return this.showInfoBarBar; }
            set { SetProperty(ref this.showInfoBarBar, value); }
        }

        /// <summary>
        /// Gets or sets the show diagnostics bar
        /// </summary>
        public bool ShowDiagnostics
        {
            get { return this.showDiagnosticsBar; }
            set { SetProperty(ref this.showDiagnosticsBar, value); }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Starts playing the sever stream
        /// </summary>
        public void Start()
        {
            // Check it out
            if (this.MediaFrameSource == null)
            {
                // Only reached after Dispose, since the constructor always assigns a source.
                throw new InvalidOperationException("Media frame source is not available");
            }

            // Short circuit
            if (this.MediaFrameSource.IsStarted)
            {
                // Calling Start on a running source is a no-op, so the handler is never subscribed
                // twice by repeated Start calls.
                return;
            }

            // Update the fields
            this.ContributingSource = this.MediaFrameSource.SourceInfo.ContributingSource;
            // Reads the current values before subscribing and starting, so the view has a format
            // and contributor even if no update ever fires.
            this.VideoFrameFormat = this.MediaFrameSource.SourceInfo.VideoFrameFormat;

            // Subscribe to events
            this.SubscribeToEvents();

            // Play the game
            this.MediaFrameSource.Start();
        }

        /// <summary>
        /// Stops playing the sever stream
        /// </summary>
        public void Stop()
        {
            // Unsubscribe from events
            this.UnsubscribeFromEvents();

            // Stop the media client stream source
            this.MediaFrameSource?.Stop();
        }

        /// <summary>
        /// Updates the stream info
        /// </summary>
        /// <param name="streamInfo"></param>
        public void Update(MediaStreamInfo streamInfo)
        {
            if (streamInfo == null)
            {
                // A null info is ignored rather than clearing the current contributor.
                return;
            }

            // Updates meant for another stream are dropped; only the contributor is taken, and the
            // key, index and type stay fixed.
            if (streamInfo.StreamKey != this.StreamInfo.StreamKey)
            {
                return;
            }

            this.ContributingSource = streamInfo.ContributingSource;
        }

        /// <summary>
        /// Subscribes to events
        /// </summary>
        private void SubscribeToEvents()
        {
            // Check availability
            if (!CheckAvailability())
            {
                // A closed, disposed or disposing source gets no new handler.
                return;
            }

            // Do not listen to this handler any more
            this.UnsubscribeFromEvents();

            // Subscribe to events
            this.MediaFrameSource.Updated += OnMediaFrameSourceUpdated;
        }

        /// <summary>
        /// Unsubscribes from all events
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            // Check availability
            if (!CheckAvailability())
            {
                // If the source is already closed or disposed the handler stays attached to it;
                // this only stops calls from reaching the source.
                return;
            }

            // Unsubscribe from events
            this.MediaFrameSource.Updated -= OnMediaFrameSourceUpdated;
        }

        /// <summary>
        /// Checks the availability of the resources
        /// </summary>
        /// <returns></returns>
        private bool CheckAvailability()
        {
            // All four checks must pass before the source is touched; the order keeps the null
            // check ahead of any member access.
            if (this.MediaFrameSource == null)
            {
                return false;
            }

            if (this.MediaFrameSource.IsClosed)
            {
                return false;
            }

            if (this.MediaFrameSource.IsDisposed)
            {
                return false;
            }

            if (this.MediaFrameSource.IsDisposing)
            {
                return false;
            }

            return true;
        }
        #endregion Methods

        #region Event handlers

        /// <summary>
        /// Call back for media frame source updated event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMediaFrameSourceUpdated(object sender, EventArgs e)
        {
            // The event can arrive while the source is closing, so its info is read only while it
            // is still usable.
            if (!CheckAvailability())
            {
                return;
            }

            // SetProperty raises change events only when a value differs, so repeated identical
            // updates cause no binding churn.
            this.ContributingSource = this.MediaFrameSource.SourceInfo.ContributingSource;
            this.VideoFrameFormat = this.MediaFrameSource.SourceInfo.VideoFrameFormat;
        }

        #endregion Event handlers
    }
}
