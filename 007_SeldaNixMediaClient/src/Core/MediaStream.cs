/*
 * Wraps one stream of the media facade. Start takes the facade's event source for the stream key,
 * which is kept across Stop and Start, points its frame, frame size and error callbacks at this
 * object and subscribes; Stop unsubscribes, and Close or Dispose also closes and drops the source.
 * While Started, each frame is stored under a lock as the latest frame, changes of contributing
 * source and format are raised as events, and FrameArrived tells the frame sources made by the
 * factory to pull the frame through TryAcquireLatestFrame. State lives in the stream info and
 * moves from Stopped to Started, then Closing and Closed, or to Failed when Start throws.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Utilities;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;
using IMediaStreamEventSource = SeldaNix.MediaFacade.Interfaces.IMediaStreamEventSource;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// A media stream the media facade has attached (created by <see cref="MediaStreamFactory"/>): while
    /// started it listens to the facade's event source of the stream, keeps the latest video frame, its
    /// format and contributing source (CSRC), and raises the stream's events; its frame sources are made by
    /// the media frame source factory.
    /// </summary>
    public sealed class MediaStream : DisposableObject, IMediaStream
    {
        #region Members

        /// <summary>
        /// Shared by all streams; it is called with the key's text to number each stream's
        /// ObjectId.
        /// </summary>
        private static readonly SequenceNumberGenerator SequenceNumberGenerator = new SequenceNumberGenerator();

        /// <summary>
        /// Guards latestVideoFrame and the shared latestVideoFrameReference between the facade's
        /// frame callback and readers of the latest frame.
        /// </summary>
        private readonly object frameLocker = new object();
        private readonly ILogger logger;
        private readonly IMediaFacade mediaFacade;
        private readonly IMediaFrameSourceFactory mediaFrameSourceFactory;
        private readonly MediaStreamInfo mediaStreamInfo;
        private readonly MediaFrameStatistics frameStatistics = new MediaFrameStatistics();
        /// <summary>
        /// One reference object reused by every successful TryAcquireLatestFrame call, so each call
        /// refills the same instance a caller got before.
        /// </summary>
        private readonly VideoFrameReference latestVideoFrameReference = new VideoFrameReference();
        /// <summary>
        /// Obtained on the first Start and reused after Stop; only CloseInternal drops it.
        /// </summary>
        private IMediaStreamEventSource mediaStreamEventSource;
        private VideoFrame latestVideoFrame;

        #endregion

        #region Constructors

        public MediaStream(MediaStreamSettings mediaStreamSettings, IMediaFacade mediaFacade, IMediaFrameSourceFactory mediaFrameSourceFactory)
            : this(mediaStreamSettings, mediaFacade, mediaFrameSourceFactory, null)
        {
        }

        public MediaStream(MediaStreamSettings mediaStreamSettings, IMediaFacade mediaFacade, IMediaFrameSourceFactory mediaFrameSourceFactory, ILoggerFacade loggerFacade)
        {
            if (mediaStreamSettings == null)
            {
                throw new ArgumentNullException(nameof(mediaStreamSettings), "Media stream settings argument is required!");
            }

            this.mediaFacade = mediaFacade ?? throw new ArgumentNullException(nameof(mediaFacade), "Media facade argument is required!");
            this.mediaFrameSourceFactory = mediaFrameSourceFactory ?? throw new ArgumentNullException(nameof(mediaFrameSourceFactory), "Media frame source factory argument is required!");

            // Example: key text K and a generator result of 3 give ObjectName "K-3", which also
            // names the logger.
            this.ObjectId = SequenceNumberGenerator.GetNext(mediaStreamSettings.MediaStreamKey.ToString());
            this.ObjectName = $"{mediaStreamSettings.MediaStreamKey}-{this.ObjectId}";
            this.mediaStreamInfo = new MediaStreamInfo(mediaStreamSettings.MediaStreamKey, mediaStreamSettings.SourceKind);
            // A new stream begins Stopped, so IsStarted is false and frames are ignored until
            // Start.
            this.mediaStreamInfo.Update(MediaStreamState.Stopped);
            this.logger = new LazyLogger($"MediaStream[{this.ObjectName}]", loggerFacade);
            this.logger.Trace("Created");
        }

        #endregion

        #region IMediaStream Events

        public event EventHandler<MediaStreamStateChangedEventArgs> StateChangedEvent;

        public event EventHandler<MediaStreamUpdateEventArgs> UpdatedEvent;

        public event EventHandler<MediaStreamSourceUpdateEventArgs> SourceUpdatedEvent;

        public event EventHandler<MediaStreamErrorEventArgs> MediaErrorEvent;

        public event EventHandler FrameArrived;

        #endregion

        #region IMediaStream Properties

        public bool IsStarted => StreamState == MediaStreamState.Started;

        public bool IsClosing => StreamState == MediaStreamState.Closing;

        /// <summary>
        /// Failed and disposed also count as closed, so AssertClosed makes every later Start, Stop,
        /// Close or ResetStreamAsync throw.
        /// </summary>
        public bool IsClosed => StreamState == MediaStreamState.Closed || StreamState == MediaStreamState.Failed || IsDisposed;

        /// <summary>
        /// Gets a value indicating whether this is a virtual stream: a media stream is an actual one.
        /// </summary>
        public bool IsVirtual => false;

        public IMediaStreamInfo StreamInfo => mediaStreamInfo;

        public StreamKey StreamKey => mediaStreamInfo.StreamKey;

        public StreamCategory StreamCategory => mediaStreamInfo.StreamCategory;

        public MediaStreamState StreamState => mediaStreamInfo.StreamState;

        public MediaStreamKey MediaStreamKey => mediaStreamInfo.MediaStreamKey;

        public MediaStreamType MediaStreamType => mediaStreamInfo.MediaStreamType;

        public MediaStreamingMode MediaStreamingMode => mediaStreamInfo.MediaStreamingMode;

        public CSRCKey ContributingSource => mediaStreamInfo.ContributingSource;

        public MediaFrameStatistics FrameStatistics => frameStatistics;

        #endregion

        #region IMediaStream Methods

        /// <summary>
        /// Starts the stream: subscribes to the facade's event source of the stream.
        /// </summary>
        public void Start()
        {
            // Disposed, closed and closing streams are rejected before anything else; a second
            // Start on a started stream only logs a warning.
            AssertDisposed();
            AssertClosed();
            if (IsStarted)
            {
                logger.Warn("Already started");
                return;
            }

            try
            {
                // The callbacks are set before Subscribe so that the first frames the source
                // delivers already reach this stream.
                mediaStreamEventSource = mediaStreamEventSource ?? mediaFacade.GetMediaStreamEventSource(MediaStreamKey);
                mediaStreamEventSource.FrameArrivedCallback = OnFrameArrived;
                mediaStreamEventSource.FrameSizeChangedCallback = OnFrameSizeChanged;
                mediaStreamEventSource.StreamErrorCallback = OnStreamError;
                mediaStreamEventSource.Subscribe();
                // Statistics restart with each Start, so they cover only the current started run.
                frameStatistics.Reset();
                SetState(MediaStreamState.Started);
                logger.Info("Started");
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to start the stream - {ex}");
                // Failed counts as closed, so this stream cannot be started again; the cause is
                // kept as the inner exception.
                SetState(MediaStreamState.Failed);
                throw new MediaClientException("Failed to start the stream", ex);
            }
        }

        /// <summary>
        /// Stops the stream: no more frames are taken from the facade until it is started again.
        /// </summary>
        public void Stop()
        {
            AssertDisposed();
            AssertClosed();
            // Stopping a stream that is not started, for example one just created, returns with no
            // state change and no event.
            if (!IsStarted)
            {
                return;
            }

            // The event source itself is kept, so a later Start subscribes to the same source
            // again.
            UnsubscribeFromEventSource();
            SetState(MediaStreamState.Stopped);
            logger.Info("Stopped");
        }

        /// <summary>
        /// Closes the stream for good and releases its event source.
        /// </summary>
        public void Close()
        {
            AssertDisposed();
            AssertClosed();
            // AssertClosed makes a second Close throw, while Dispose calls CloseInternal directly
            // and tolerates an already closed stream.
            CloseInternal();
        }

        public Task ResetStreamAsync()
        {
            AssertDisposed();
            AssertClosed();
            // Passed straight to the facade with this stream's key; the returned task is the
            // facade's.
            return mediaFacade.ResetStreamAsync(MediaStreamKey);
        }

        /// <summary>
        /// A disposed stream gives null instead of a frame source.
        /// </summary>
        public IMediaFrameSource CreateMediaFrameSource() => CheckDisposed() ? null : mediaFrameSourceFactory.Create(this);

        public async Task<IMediaFrameSource> CreateMediaFrameSourceAsync() => CheckDisposed() ? null : await mediaFrameSourceFactory.CreateAsync(this).ConfigureAwait(false);

        /// <summary>
        /// Returns the latest frame; while the stream is not started or before its first frame, an
        /// empty frame that asks the consumer to keep the last one it had.
        /// </summary>
        public VideoFrameReference TryAcquireLatestFrame()
        {
            lock (frameLocker)
            {
                // Three cases give a fresh reference with ShouldRetainLastFrame set instead:
                // disposed, not Started (Closing included, where the frame has been cleared), or
                // no frame received yet.
                if (CheckDisposed() || !IsStarted || latestVideoFrame == null)
                {
                    return new VideoFrameReference { ShouldRetainLastFrame = true };
                }

                // The shared reference is refilled under the lock so it matches the stored frame;
                // callers still holding it see it change on the next call.
                latestVideoFrameReference.Update(latestVideoFrame);
                return latestVideoFrameReference;
            }
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // Already disposed: only the base class disposal runs again.
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                // Closing happens only when disposing is true; errors from it are logged rather
                // than thrown, and the base class disposal always runs in finally.
                IsDisposing = true;
                if (disposing)
                {
                    CloseInternal();
                }
            }
            catch (Exception ex)
            {
                logger.Error($"An exception occurred while disposing component - {ex}");
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Private Methods

        private void CloseInternal()
        {
            // Returns early on Closing or Closed, so a nested or repeated call does nothing; a
            // Failed stream is still closed here.
            if (StreamState == MediaStreamState.Closing || StreamState == MediaStreamState.Closed)
            {
                return;
            }

            // Closing is set first: IsStarted turns false, so OnFrameArrived drops frames that
            // arrive during teardown, and AssertClosed rejects other calls.
            SetState(MediaStreamState.Closing);
            UnsubscribeFromEventSource();
            mediaStreamEventSource?.Close();
            (mediaStreamEventSource as IDisposable)?.Dispose();
            mediaStreamEventSource = null;
            // Cleared under the lock so that TryAcquireLatestFrame cannot hand out a frame from
            // the closed source.
            lock (frameLocker)
            {
                latestVideoFrame = null;
            }

            SetState(MediaStreamState.Closed);
            logger.Info("Closed");
        }

        private void UnsubscribeFromEventSource()
        {
            if (mediaStreamEventSource == null)
            {
                return;
            }

            // The callbacks are cleared before Unsubscribe, so the source no longer holds
            // delegates to this stream.
            mediaStreamEventSource.FrameArrivedCallback = null;
            mediaStreamEventSource.FrameSizeChangedCallback = null;
            mediaStreamEventSource.StreamErrorCallback = null;
            mediaStreamEventSource.Unsubscribe();
        }

        private void AssertClosed()
        {
            // Closed, which includes Failed and disposed, is checked before Closing, so each case
            // gets its own message.
            if (IsClosed)
            {
                throw new InvalidOperationException("The media stream is closed");
            }

            if (IsClosing)
            {
                throw new InvalidOperationException("The media stream is closing");
            }
        }

        /// <summary>
        /// A frame from the facade: kept as the latest frame; a change of its format or of its
        /// contributing source is raised as an update or a source update before the frame is announced.
        /// </summary>
        private void OnFrameArrived(VideoFrame videoFrame)
        {
            // Null frames, and frames reaching a disposed or not Started stream, are ignored and
            // not counted in the statistics.
            if (videoFrame == null || CheckDisposed() || !IsStarted)
            {
                return;
            }

            frameStatistics.Tick();
            lock (frameLocker)
            {
                // Stored before any event is raised, so a handler that calls TryAcquireLatestFrame
                // gets this frame.
                latestVideoFrame = videoFrame;
            }

            // The old source is read before Update replaces it, so the event carries both values;
            // the event is raised only when Update reports a change.
            var oldContributingSource = mediaStreamInfo.ContributingSource;
            if (mediaStreamInfo.Update(videoFrame.CSRC))
            {
                EventDispatcher.Dispatch(this, SourceUpdatedEvent,
                    new MediaStreamSourceUpdateEventArgs(StreamKey, MediaStreamKey, oldContributingSource, videoFrame.CSRC,
                        StreamEventSequenceGenerator.SourceUpdatedSequenceNumberGenerator.GetNext()),
                    errorHandler: ex => EventDispatcherLoggerHelper.LogError(logger, nameof(SourceUpdatedEvent), ex));
            }

            // The format update is raised before FrameArrived, so frame sources that refresh from
            // the stream info on FrameArrived already see the new format.
            UpdateFormat(videoFrame.VideoFormat);
            FrameArrived?.Invoke(this, EventArgs.Empty);
        }

        private void OnFrameSizeChanged(VideoFrame videoFrame)
        {
            // Unlike OnFrameArrived this does not require Started; it runs only while the
            // callbacks are set.
            if (videoFrame != null && !CheckDisposed())
            {
                UpdateFormat(videoFrame.VideoFormat);
            }
        }

        private void OnStreamError(int errorCode, string errorMessage)
        {
            if (CheckDisposed())
            {
                return;
            }

            // The error is counted and logged before the event, which carries a new info built
            // from the stream's current info together with the code and message.
            frameStatistics.FrameError();
            logger.Error($"Stream error {errorCode} - {errorMessage}");
            EventDispatcher.Dispatch(this, MediaErrorEvent,
                new MediaStreamErrorEventArgs { StreamInfo = new MediaStreamInfo(mediaStreamInfo), ErrorCode = errorCode, ErrorMessage = errorMessage },
                errorHandler: ex => EventDispatcherLoggerHelper.LogError(logger, nameof(MediaErrorEvent), ex));
        }

        private void UpdateFormat(VideoFrameFormat videoFrameFormat)
        {
            // Null or empty formats are skipped, and an unchanged format (Update returning false)
            // raises nothing, so UpdatedEvent fires only on an actual format change.
            if (videoFrameFormat == null || videoFrameFormat.IsEmpty() || !mediaStreamInfo.Update(videoFrameFormat))
            {
                return;
            }

            EventDispatcher.Dispatch(this, UpdatedEvent,
                new MediaStreamUpdateEventArgs(mediaStreamInfo) { SequenceNumber = StreamEventSequenceGenerator.UpdateSequenceNumberGenerator.GetNext() },
                errorHandler: ex => EventDispatcherLoggerHelper.LogError(logger, nameof(UpdatedEvent), ex));
        }

        private void SetState(MediaStreamState newState)
        {
            // The old state is read before Update; setting the current state again logs nothing
            // and raises no event.
            var oldState = StreamState;
            if (!mediaStreamInfo.Update(newState))
            {
                return;
            }

            logger.Info($"Media stream state transitioning from {oldState} -> {newState}");
            EventDispatcher.Dispatch(this, StateChangedEvent, new MediaStreamStateChangedEventArgs(mediaStreamInfo, oldState, newState),
                errorHandler: ex => EventDispatcherLoggerHelper.LogError(logger, nameof(StateChangedEvent), ex));
        }

        #endregion
    }
}
