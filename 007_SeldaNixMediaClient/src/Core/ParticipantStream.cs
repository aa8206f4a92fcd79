using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using EventHandlerMediaStreamUpdateEventArgs = System.EventHandler<SeldaNix.MediaClient.Events.MediaStreamUpdateEventArgs>;


namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// A participant stream that allows consuming media from the participant's backing media stream
    /// </summary>
    public sealed class ParticipantStream : DisposableObject, IParticipantStream
    {
        /// <summary>
        /// Records each backing stream key in the order it was adopted. The initial stream is
        /// always recorded, and a later stream is recorded only when its key differs from the
        /// previous key. The list is never cleared, so it grows for the whole life of the stream.
        /// The initial capacity of 16 only avoids early reallocation and is not a limit.
        /// </summary>
        private readonly List<MediaStreamKey> mediaStreamHistory = new List<MediaStreamKey>(16);
        private readonly ILogger logger;

        /// <summary>
        /// A sequence number generator for creating object ids
        /// </summary>
        private static readonly SequenceNumberGenerator SequenceNumberGenerator = new SequenceNumberGenerator();

        /// <summary>
        /// Gets the reference to the media stream locator
        /// </summary>
        private IMediaStreamLocator MediaStreamLocator { get; }

        /// <summary>
        /// Gets the reference to the media frame source factory
        /// </summary>
        private IMediaFrameSourceFactory MediaFrameSourceFactory { get; }

        /// <summary>
        /// Gets the media stream information
        /// </summary>
        private MediaStreamInfo MediaStreamInfo { get; }

        /// <summary>
        /// Gets or sets the reference to the backing media stream
        /// </summary>
        private IMediaStream MediaStreamReference { get; set; }

        /// <summary>
        /// Gets or sets the last update timestamp
        /// </summary>
        internal DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if the stream is marked for detach
        /// </summary>
        internal bool MarkedForDetach { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if the stream is active.
        /// Inactive streams should only return empty frames
        /// </summary>
        internal bool IsActive { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParticipantStream"/> class.
        /// </summary>
        /// <param name="participantStreamSettings">The stream settings</param>
        /// <param name="mediaStreamLocator">The media stream locator</param>
        /// <param name="mediaFrameSourceFactory">The media frame source factory</param>
        public ParticipantStream(
            ParticipantStreamSettings participantStreamSettings,
            IMediaStreamLocator mediaStreamLocator,
            IMediaFrameSourceFactory mediaFrameSourceFactory)
            : this(participantStreamSettings, mediaStreamLocator, mediaFrameSourceFactory, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParticipantStream"/> class.
        /// </summary>
        /// <param name="participantStreamSettings">The stream settings</param>
        /// <param name="mediaStreamLocator">The media stream locator</param>
        /// <param name="mediaFrameSourceFactory">The media frame source factory</param>
        /// <param name="loggerFacade">The logger facade</param>
        public ParticipantStream(
            ParticipantStreamSettings participantStreamSettings,
            IMediaStreamLocator mediaStreamLocator,
            IMediaFrameSourceFactory mediaFrameSourceFactory,
            ILoggerFacade loggerFacade)
        {
            // Validate argument(s)
            ValidateParticipantStreamSettings(participantStreamSettings);

            this.MediaStreamLocator = mediaStreamLocator ?? throw new ArgumentNullException(nameof(mediaStreamLocator), "Media stream locator argument is required!");
            this.MediaFrameSourceFactory = mediaFrameSourceFactory ?? throw new ArgumentNullException(nameof(mediaFrameSourceFactory), "Media frame source factory argument is required!");
            // Ids are generated per participant key, so two streams for the same participant get
            // different ids. ObjectName combines the key and the id, and the logger name is built
            // from it.
            this.ObjectId = SequenceNumberGenerator.GetNext(participantStreamSettings.ParticipantKey.ToString());
            this.ObjectName = $"{participantStreamSettings.ParticipantKey}-{this.ObjectId}";
            // This must run after ObjectId and ObjectName are assigned, because
            // CreateMediaStreamInfo reads both of them.
            this.MediaStreamInfo = CreateMediaStreamInfo(participantStreamSettings);
            this.logger = new LazyLogger($"ParticipantStream[{this.ObjectName}]", loggerFacade);
            this.logger.Trace($"Created. MediaStreamKey = {this.MediaStreamInfo.MediaStreamKey}");
        }

        #region IParticipantStream / IMediaStream Properties

        /// <summary>
        /// Gets a value indicating whether this instance is started.
        /// </summary>
        public bool IsStarted => this.StreamState == MediaStreamState.Started;

        /// <summary>
        /// Gets a value indicating whether this instance is closing.
        /// </summary>
        public bool IsClosing => this.StreamState == MediaStreamState.Closing;

        /// <summary>
        /// Gets a value indicating whether this instance is closed.
        /// </summary>
        public bool IsClosed => this.IsStreamClosed();

        /// <summary>
        /// Gets a value indicating whether this stream is a virtual stream or an actual media stream
        /// </summary>
        public bool IsVirtual => true;

        /// <summary>
        /// Gets the media stream information
        /// </summary>
        public IMediaStreamInfo StreamInfo => this.MediaStreamInfo;

        /// <summary>
        /// Gets the media stream's key
        /// </summary>
        public StreamKey StreamKey => this.MediaStreamInfo.StreamKey;

        /// <summary>
        /// Gets the media stream category
        /// </summary>
        public StreamCategory StreamCategory => this.StreamKey.Category;

        /// <summary>
        /// Gets the media stream's state
        /// </summary>
        public MediaStreamState StreamState => this.MediaStreamInfo.StreamState;

        /// <summary>
        /// Gets the media stream's key
        /// </summary>
        public MediaStreamKey MediaStreamKey => this.MediaStreamInfo.MediaStreamKey;

        /// <summary>
        /// Gets the media stream type
        /// </summary>
        public MediaStreamType MediaStreamType => this.MediaStreamInfo.MediaStreamKey.StreamType;

        /// <summary>
        /// Gets the media streaming mode
        /// </summary>
        public MediaStreamingMode MediaStreamingMode => this.MediaStreamInfo.MediaStreamingMode;

        /// <summary>
        /// Gets the stream's CSRC
        /// </summary>
        public CSRCKey ContributingSource => this.MediaStreamReference?.ContributingSource ?? CSRCKey.Invalid;

        /// <summary>
        /// Gets the frame statistics which are used in media path statistics recording
        /// </summary>
        public MediaFrameStatistics FrameStatistics => this.MediaStreamReference?.FrameStatistics ?? new MediaFrameStatistics();

        #endregion

        #region IParticipantStream / IMediaStream Events

        /// <summary>
        /// Raised when the stream state changed event occurs
        /// </summary>
        public event EventHandler<MediaStreamStateChangedEventArgs> StateChangedEvent;

        /// <summary>
        /// Raised when a participant stream is updated.
        /// </summary>
        public event EventHandlerMediaStreamUpdateEventArgs UpdatedEvent;

        /// <summary>
        /// Raised when the frame source of participant's media stream was updated.
        /// </summary>
        public event EventHandler<MediaStreamSourceUpdateEventArgs> SourceUpdatedEvent;

        /// <summary>
        /// Raised when a media error occurs
        /// </summary>
        public event EventHandler<MediaStreamErrorEventArgs> MediaErrorEvent;

        /// <summary>
        /// Raised when a new frame is about to arrive
        /// </summary>
        public event EventHandler FrameArrived;

        #endregion

        #region IMediaStream Methods

        /// <summary>
        /// Starts the media stream
        /// </summary>
        public void Start()
        {
            // Assert that this object hasn't been disposed
            this.AssertDisposed();

            // Assert that we are not closed
            this.AssertClosed();

            // Any exception from locating the backing stream or changing state goes to
            // HandleError. HandleError sets the Failed state, which closes the stream for good, and
            // rethrows the exception as ParticipantStreamException.
            try
            {
                // Check to see if the stream is in the correct state
                if (this.StreamState == MediaStreamState.Started)
                {
                    this.logger.Warn("Already started");
                    return;
                }

                this.logger.Trace("Starting");

                // The stream still moves to Started when no backing stream is found. In that case
                // it is marked for detach and serves empty frames until CheckForUpdate finds a
                // stream.
                this.SetMediaStreamReference();

                // Set the stream state
                this.SetState(MediaStreamState.Started);

                this.logger.Info("Started");
            }
            catch (Exception ex)
            {
                this.HandleError("Failed to start the stream", ex);
            }
        }

        /// <summary>
        /// Stops the media stream
        /// </summary>
        public void Stop()
        {
            // Assert that this object hasn't been disposed
            this.AssertDisposed();

            // Assert that we are not closed
            this.AssertClosed();

            try
            {
                // Check to see if the stream is in the correct state
                if (this.StreamState == MediaStreamState.Stopped)
                {
                    // Dispose calls this path while it is tearing down, so the "already stopped"
                    // warning is suppressed during disposal.
                    if (!this.IsDisposing)
                    {
                        this.logger.Warn("Already stopped");
                    }
                    return;
                }

                this.logger.Trace("Stopping");

                // Unsubscribe first, while the reference is still set. Once the reference is null,
                // the handlers can no longer be detached from the old backing stream.
                this.UnsubscribeFromMediaStreamEvents();
                this.MediaStreamReference = null;

                // Set the new state
                this.SetState(MediaStreamState.Stopped);

                this.logger.Info("Stopped");
            }
            catch (Exception ex)
            {
                this.HandleError("Failed to stop the stream", ex);
            }
        }

        /// <summary>
        /// Closes the stream
        /// </summary>
        public void Close()
        {
            // Assert that this object hasn't been disposed
            this.AssertDisposed();

            // Assert that we are not closed
            this.AssertClosed();

            this.CloseStreamInternal();
        }

        /// <summary>
        /// Resets the backing media stream asynchronously
        /// </summary>
        public async Task ResetStreamAsync()
        {
            // Assert that this object hasn't been disposed
            this.AssertDisposed();

            // Assert that we are not closed
            this.AssertClosed();

            // With no backing stream this does nothing and does not raise an error.
            if (this.MediaStreamReference != null)
            {
                this.logger.Trace($"Resetting participant stream [{this.ParticipantKey}]...");
                await this.MediaStreamReference.ResetStreamAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Creates a media frame source
        /// </summary>
        public IMediaFrameSource CreateMediaFrameSource()
        {
            // Assert that this object hasn't been disposed
            if (this.CheckDisposed() || this.CheckDisposed())
            {
                return null;
            }
            return MediaFrameSourceFactory.Create(this);
        }

        /// <summary>
        /// Creates a media frame source asynchronously
        /// </summary>
        public async Task<IMediaFrameSource> CreateMediaFrameSourceAsync()
        {
            // Assert that this object hasn't been disposed
            if (this.CheckDisposed() || this.CheckDisposed())
            {
                return null;
            }

            return await MediaFrameSourceFactory.CreateAsync(this).ConfigureAwait(false);
        }

        /// <summary>
        /// Try to acquire latest frame. The ShouldRetainLastFrame in the response is set
        /// to false when the new frame is produced and is set to true otherwise.
        /// </summary>
        public VideoFrameReference TryAcquireLatestFrame()
        {
            // Callers always get a frame object. An empty frame with ShouldRetainLastFrame set to
            // true tells the consumer to keep showing the last frame it had.
            if (this.IsDisposing || this.IsDisposed || !this.IsStarted)
            {
                this.logger.Debug($"A frame is not ready. Stream is in inproper state. Return an empty frame. IsDisposing = {this.IsDisposing}. IsDisposed = {this.IsDisposed}. IsStarted = {this.IsStarted}");
                return new VideoFrameReference() { ShouldRetainLastFrame = true };
            }

            // Check if the participant is streaming and is the current backing stream is active
            if (this.MediaStreamReference == null || this.MediaStreamReference.IsTerminalState() || this.ParticipantKey != this.MediaStreamReference.ContributingSource || !this.IsActive)
            {
                this.logger.Debug($"A frame is not ready. Return an empty frame. MediaReference CSRC = {this.MediaStreamReference?.ContributingSource}. Is stream active = {this.IsActive}");
                return new VideoFrameReference() { ShouldRetainLastFrame = true };
            }

            return this.MediaStreamReference.TryAcquireLatestFrame();
        }

        #endregion

        #region IParticipantStream Methods

        /// <summary>
        /// Raised when the participant stream is updated due to media path replacement (re-negotiation of streams)
        /// </summary>
        public event EventHandler<ParticipantStreamUpdateEventArgs> ParticipantStreamUpdateEvent;

        /// <summary>
        /// Gets the participant's key
        /// </summary>
        public CSRCKey ParticipantKey => this.MediaStreamInfo.ParticipantKey;

        /// <summary>
        /// Gets the participant stream information
        /// </summary>
        public IParticipantStreamInfo ParticipantStreamInfo => this.MediaStreamInfo.ToParticipantStreamInfo();

        /// <summary>
        /// Gets the media stream history
        /// </summary>
        public IReadOnlyCollection<MediaStreamKey> MediaStreamHistory => new ReadOnlyCollection<MediaStreamKey>(this.mediaStreamHistory);

        /// <summary>
        /// Returns the media stream history in a string format (ex: "R1, R1001, R1002, R3")
        /// </summary>
        public string MediaStreamHistoryString => string.Join(", ", MediaStreamHistory.Select(n => $"R{n.StreamIndex}").ToArray());

        /// <summary>
        /// Checks for an update
        /// </summary>
        public bool CheckForUpdate()
        {
            // This returns true whenever a new backing stream was adopted, and also after a
            // failure that was logged inside. It returns false when nothing was found or the same
            // instance is still in place.
            return this.SetMediaStreamReference();
        }

        #endregion

        /// <summary>
        /// Disposes of the underlying resources held by this instance
        /// </summary>
        /// <param name="disposing">Flag to indicate whether disposing or finalizing</param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call only forwards to the base class, so closing and its events
            // happen once.
            if (this.CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                this.logger?.Trace("Disposing");
                // IsDisposing must be set before CloseStreamInternal runs. That suppresses the
                // warnings and keeps close failures from going through HandleError and throwing
                // during disposal.
                this.IsDisposing = true;
                this.CloseStreamInternal();
            }
            catch (Exception ex)
            {
                this.logger?.Error($"An exception occurred while disposing component - {ex}");
            }
            finally
            {
                this.logger?.Trace("Disposed");
                base.Dispose(disposing);
            }
        }

        #region Media Stream Event Handlers

        /// <summary>
        /// Subscribes to media stream events
        /// </summary>
        private void SubscribeToMediaStreamEvents()
        {
            this.AssertDisposed();

            // Clearing the handlers first keeps them from being attached twice when the same
            // backing stream is subscribed again.
            this.UnsubscribeFromMediaStreamEvents();

            this.MediaStreamReference.UpdatedEvent += OnBackingMediaStreamUpdatedEvent;
            this.MediaStreamReference.MediaErrorEvent += OnBackingMediaStreamMediaErrorEvent;
            this.MediaStreamReference.FrameArrived += OnBackingMediaStreamFrameArrived;
        }

        /// <summary>
        /// Unsubscribes from media stream events
        /// </summary>
        private void UnsubscribeFromMediaStreamEvents()
        {
            if (this.MediaStreamReference == null)
            {
                return;
            }

            this.MediaStreamReference.UpdatedEvent -= OnBackingMediaStreamUpdatedEvent;
            this.MediaStreamReference.MediaErrorEvent -= OnBackingMediaStreamMediaErrorEvent;
            this.MediaStreamReference.FrameArrived -= OnBackingMediaStreamFrameArrived;
        }

        /// <summary>
        /// Event handler for the media stream's update event
        /// </summary>
        private void OnBackingMediaStreamUpdatedEvent(object sender, MediaStreamUpdateEventArgs e)
        {
            // Updates from a backing stream whose contributing source differs from this stream's
            // recorded one are ignored.
            if (this.MediaStreamInfo.ContributingSource.Equals(e.StreamInfo.ContributingSource))
            {
                var oldMediaStreamingMode = this.MediaStreamInfo.MediaStreamingMode;
                var oldFormat = this.MediaStreamInfo.VideoFrameFormat;

                var hasChanged = false;
                // The |= operator keeps every Update call running even after one has already
                // reported a change.
                hasChanged |= this.MediaStreamInfo.Update(e.StreamInfo.MediaStreamingMode);
                hasChanged |= this.MediaStreamInfo.Update(e.StreamInfo.VideoFrameFormat);
                // The backing info is always refreshed, but on its own it does not cause an
                // UpdatedEvent.
                this.MediaStreamInfo.UpdateBackingMediaStreamInfo(e.StreamInfo);

                if (hasChanged)
                {
                    this.logger.Trace($"Participant stream info is updated. Format: {oldFormat} => {this.MediaStreamInfo.VideoFrameFormat}, MediaStreamingMode: {oldMediaStreamingMode} => {this.MediaStreamInfo.MediaStreamingMode}");
                    this.FireMediaStreamUpdateEvent(new MediaStreamUpdateEventArgs(e));
                }
            }
        }

        /// <summary>
        /// Event handler for the media stream's error event
        /// </summary>
        private void OnBackingMediaStreamMediaErrorEvent(object sender, MediaStreamErrorEventArgs e)
        {
            this.MediaErrorEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Event handler for the media stream's frame arrived event
        /// </summary>
        private void OnBackingMediaStreamFrameArrived(object sender, EventArgs e)
        {
            this.FrameArrived?.Invoke(this, e);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Check if the stream is closed or closing
        /// </summary>
        private bool IsStreamClosed() => this.StreamState == MediaStreamState.Closed || this.StreamState == MediaStreamState.Failed || this.IsDisposed || this.IsDisposing;

        /// <summary>
        /// Asserts that we are closed or disposed and throws an exception if so
        /// </summary>
        private void AssertClosed()
        {
            if (this.IsClosed)
            {
                throw new InvalidOperationException("The media stream is closed");
            }

            if (this.IsClosing)
            {
                throw new InvalidOperationException("The media stream is closing");
            }
        }

        /// <summary>
        /// Validate participant stream settings
        /// </summary>
        private static void ValidateParticipantStreamSettings(ParticipantStreamSettings participantStreamSettings)
        {
            if (participantStreamSettings == null)
            {
                throw new ArgumentNullException(nameof(participantStreamSettings), "Participant stream settings argument is required!");
            }

            if (!participantStreamSettings.ParticipantKey.IsValid())
            {
                throw new ArgumentException($"Participant key must be valid", nameof(participantStreamSettings));
            }
        }

        /// <summary>
        /// Creates the media stream information base on the settings
        /// </summary>
        private MediaStreamInfo CreateMediaStreamInfo(ParticipantStreamSettings participantStreamSettings)
        {
            // The info starts in the Stopped state with a streaming mode of
            // ActiveGenerateInactive. Start can then produce frames before the first backing
            // update arrives.
            var mediaStreamInfo = new MediaStreamInfo(this.ObjectId, this.ObjectName, participantStreamSettings.ParticipantKey, participantStreamSettings.BackingMediaStreamKey);

            // This is required in order to allow for video frame source to flow for the first
            // time when a stream is started.
            mediaStreamInfo.Update(MediaStreamingMode.ActiveGenerateInactive);
            mediaStreamInfo.Update(MediaStreamState.Stopped);

            return mediaStreamInfo;
        }

        /// <summary>
        /// Updates the information
        /// </summary>
        private bool UpdateMediaStreamInfo(IMediaStream backingMediaStream)
        {
            var oldMediaStreamKey = this.MediaStreamInfo.MediaStreamKey;
            var oldCSRC = this.MediaStreamInfo.ContributingSource;
            var oldMediaFormat = this.MediaStreamInfo.VideoFrameFormat;
            var hasChanged = false;

            if (backingMediaStream != null)
            {
                // Update the media stream configuration
                hasChanged |= this.MediaStreamInfo.Update(backingMediaStream.MediaStreamKey);
                hasChanged |= this.MediaStreamInfo.Update(backingMediaStream.MediaStreamingMode);
                hasChanged |= this.MediaStreamInfo.Update(backingMediaStream.StreamInfo.VideoFrameFormat);
                hasChanged |= this.MediaStreamInfo.UpdateSourceKind(backingMediaStream.StreamInfo.MediaStreamSourceKind);
                hasChanged |= this.MediaStreamInfo.UpdateBackingMediaStreamInfo(backingMediaStream.StreamInfo);
            }
            else
            {
                // No media stream, reset media path.
                hasChanged |= this.MediaStreamInfo.Update(MediaStreamKey.Invalid);
                hasChanged |= this.MediaStreamInfo.Update(MediaStreamingMode.InactiveGenerateInactive);
                hasChanged |= this.MediaStreamInfo.Update(VideoFrameFormat.MakeEmpty());
                hasChanged |= this.MediaStreamInfo.UpdateSourceKind(string.Empty);
                hasChanged |= this.MediaStreamInfo.UpdateBackingMediaStreamInfo(null);
            }

            // The log line only reports changes to the key, CSRC or format. hasChanged also covers
            // the mode, the source kind and the backing info.
            if (oldMediaStreamKey != this.MediaStreamInfo.MediaStreamKey ||
                oldCSRC != this.MediaStreamInfo.ContributingSource ||
                oldMediaFormat != this.MediaStreamInfo.VideoFrameFormat)
            {
                this.logger.Trace($"Participant stream info is updated. MediaStreamKey: {oldMediaStreamKey} => {this.MediaStreamInfo.MediaStreamKey}, CSRC: {oldCSRC} => {this.MediaStreamInfo.ContributingSource}, Format: {oldMediaFormat} => {this.MediaStreamInfo.VideoFrameFormat}");
            }

            return hasChanged;
        }

        /// <summary>
        /// Assign the media stream reference and update its info
        /// </summary>
        private bool AssignMediaStreamReference(
            IMediaStream mediaStreamReference,
            bool subscribe = false)
        {
            // Unsubscribe from the events
            this.UnsubscribeFromMediaStreamEvents();

            // Assign the new media stream reference
            this.MediaStreamReference = mediaStreamReference;

            // Update the media stream information with the new media stream reference
            var hasChanged = this.UpdateMediaStreamInfo(this.MediaStreamReference);

            // Check if we have a backing stream with which to subscribe to it's events
            if (subscribe && this.MediaStreamReference != null)
            {
                // Subscribe to the stream events
                this.SubscribeToMediaStreamEvents();
            }

            return hasChanged;
        }

        /// <summary>
        /// Grab a hold of the new backing stream
        /// </summary>
        private bool SetMediaStreamReference()
        {
            try
            {
                // Check if this is an initialization
                var isBackingStreamUninitialized = this.MediaStreamReference == null;

                var currentBackingStreamKey = this.MediaStreamInfo.MediaStreamKey;

                // A backing stream in a terminal state is not reused. The locator is asked again
                // below.
                if (this.MediaStreamReference != null && this.MediaStreamReference.IsTerminalState())
                {
                    this.logger.Info($"The existing backing media stream [{this.MediaStreamReference.MediaStreamKey}] is in a terminal state - Refreshing the backing media stream!");
                }

                var mediaStreamReference = this.MediaStreamLocator.FindStream(this.ParticipantKey);
                if (mediaStreamReference == null || mediaStreamReference.IsTerminalState())
                {
                    var message = isBackingStreamUninitialized
                        ? "Unable to set the backing media stream!"
                        : "Unable to update the backing media stream!";
                    this.logger.Info(mediaStreamReference == null
                        ? $"The backing media stream for the participant [{this.ParticipantKey}] was not found - {message}"
                        : $"The backing media stream [{mediaStreamReference.MediaStreamType}] for the participant [{this.ParticipantKey}] is already in a terminal state - {message}");


                    // The participant stream will be eliminated. Note: Here we mark this participant stream for detach
                    // instead of eliminating it right away because when the media path is torn down, it doesn't mean the
                    // streams associated with the participant were closed. The new streams will be allocated with the same CSRC and hence we can
                    // just wait for the new streams that were allocated to actual participant and not elininate the participant stream
                    // prematurely. The participant stream will be eliminated on the next cleanup
                    this.MarkedForDetach = true;

                    var hasChanged = this.AssignMediaStreamReference(null);
                    // No update event is raised during initialization, because subscribers have
                    // seen no previous path to replace.
                    if (hasChanged && !isBackingStreamUninitialized)
                    {
                        // Fire an update event for the participant that has no streams
                        this.FireMediaStreamUpdateEvent(new MediaStreamUpdateEventArgs(this.MediaStreamInfo));
                    }

                    return false;
                }

                // Check if the media stream reference is the same as the existing reference
                if (object.ReferenceEquals(mediaStreamReference, this.MediaStreamReference))
                {
                    var hasChanged = this.UpdateMediaStreamInfo(this.MediaStreamReference);
                    if (hasChanged)
                    {
                        // Fire the media stream update event
                        this.FireMediaStreamUpdateEvent(new MediaStreamUpdateEventArgs(this.MediaStreamInfo));
                    }

                    // Nothing changed
                    return false;
                }

                // Assign the new media stream reference
                this.AssignMediaStreamReference(mediaStreamReference);

                // Get the updated media stream key
                var backingMediaStreamKey = this.MediaStreamReference.MediaStreamKey;
                var backingMediaStreamState = this.MediaStreamReference.StreamState;

                // Log the new media stream
                if (isBackingStreamUninitialized)
                {
                    this.logger.Info($"The initial backing media stream [{backingMediaStreamKey}] with state [{backingMediaStreamState}] has been set.");
                    this.mediaStreamHistory.Add(backingMediaStreamKey);
                }
                else
                {
                    this.logger.Info($"The backing media stream was switched from [{currentBackingStreamKey}] to [{backingMediaStreamKey}] with state [{backingMediaStreamState}] and media stream history [{this.MediaStreamHistoryString}].");

                    // A new instance that carries the same key is adopted quietly: nothing is
                    // added to the history and no switch events are raised.
                    if (currentBackingStreamKey != backingMediaStreamKey)
                    {
                        this.mediaStreamHistory.Add(backingMediaStreamKey);

                        // Fire a participant stream update event
                        this.FireParticipantStreamUpdateEvent(new ParticipantStreamUpdateEventArgs(
                            new ParticipantStreamInfo(this.ParticipantStreamInfo),
                            currentBackingStreamKey,
                            backingMediaStreamKey,
                            StreamEventSequenceGenerator.ParticipantUpdateSequenceNumberGenerator.GetNext()));

                        // Fire a media stream update event
                        this.FireMediaStreamUpdateEvent(new MediaStreamUpdateEventArgs(new MediaStreamInfo(this.MediaStreamReference?.StreamInfo)));
                    }
                }

                // Subscribe to the backing stream's events
                this.SubscribeToMediaStreamEvents();
            }
            catch (Exception ex)
            {
                // Errors are swallowed here and the method still returns true. Start then proceeds
                // to the Started state.
                this.logger.Error($"Failed to set backing media stream - {ex}");
            }

            return true;
        }

        /// <summary>
        /// Sets the new media stream state and fires an event
        /// </summary>
        /// <param name="newState">The new media stream state</param>
        private void SetState(MediaStreamState newState)
        {
            // Get the current state
            var oldState = this.StreamState;

            var hasChanged = this.MediaStreamInfo.Update(newState);

            // Set the stream state internally.
            if (hasChanged)
            {
                this.logger.Info($"Media stream state transitioning from {oldState} -> {newState}");
            }

            // Fire the state changed event.
            if (hasChanged)
            {
                this.FireMediaStreamStateChanged(new MediaStreamStateChangedEventArgs(this.MediaStreamInfo, oldState, newState));
            }
        }

        /// <summary>
        /// Closes the stream internally
        /// </summary>
        private void CloseStreamInternal()
        {
            try
            {
                // Check to see if we are closed
                if (this.StreamState == MediaStreamState.Closing || this.StreamState == MediaStreamState.Closed || this.StreamState == MediaStreamState.Failed)
                {
                    if (!this.IsDisposing)
                    {
                        this.logger.Warn("Attempting to close stream that is already closing or in a terminal state");
                    }
                    return;
                }

                this.UnsubscribeFromMediaStreamEvents();

                // Closing and then Closed are each raised through StateChangedEvent, so
                // subscribers see both transitions.
                this.SetState(MediaStreamState.Closing);

                this.logger.Trace("Closing");

                this.MediaStreamReference = null;

                this.SetState(MediaStreamState.Closed);

                this.logger.Info($"Closed. MediaStreamKey = {this.MediaStreamInfo.MediaStreamKey}");
            }
            catch (Exception ex)
            {
                if (!this.IsDisposing)
                {
                    this.HandleError("Failed to close the stream", ex);
                }
            }
        }

        /// <summary>
        /// Handle errors
        /// </summary>
        /// <param name="message">The error message</param>
        /// <param name="ex">An optional exception</param>
        private void HandleError(string message, Exception ex)
        {
            this.logger.Error(ex == null ? $"{message}" : $"{message} - {ex}");
            // The message is logged twice, once with the exception details and once on its own.
            this.logger.Error(message);

            // Set the stream state
            this.SetState(MediaStreamState.Failed);

            // Raise an error to the consumers
            throw new ParticipantStreamException(message, ex);
        }

        /// <summary>
        /// Fires a media stream state changed event.
        /// </summary>
        private void FireMediaStreamStateChanged(MediaStreamStateChangedEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // Handler exceptions are logged through errorHandler rather than passed back to the
            // code that changed the state.
            EventDispatcher.Dispatch(this, this.StateChangedEvent, args,
                errorHandler: (ex) => EventDispatcherLoggerHelper.LogError(this.logger, nameof(StateChangedEvent), ex));
        }

        /// <summary>
        /// Fires a media stream source update event.
        /// </summary>
        private void FireMediaStreamSourceUpdateEvent(MediaStreamSourceUpdateEventArgs args)
        {
            EventDispatcher.Dispatch(this, this.SourceUpdatedEvent, args,
                errorHandler: (ex) => EventDispatcherLoggerHelper.LogError(this.logger, nameof(SourceUpdatedEvent), ex));
        }

        /// <summary>
        /// Fires a media stream update event.
        /// </summary>
        private void FireMediaStreamUpdateEvent(MediaStreamUpdateEventArgs args)
        {
            EventDispatcher.Dispatch(this, this.UpdatedEvent, args,
                errorHandler: (ex) => EventDispatcherLoggerHelper.LogError(this.logger, nameof(UpdatedEvent), ex));
        }

        /// <summary>
        /// Fires a participant stream update event.
        /// </summary>
        private void FireParticipantStreamUpdateEvent(ParticipantStreamUpdateEventArgs args)
        {
            // Record the stream event
            MediaStreamEventLogger.Record(args);

            EventDispatcher.Dispatch(this, this.ParticipantStreamUpdateEvent, args,
                errorHandler: (ex) => EventDispatcherLoggerHelper.LogError(this.logger, nameof(ParticipantStreamUpdateEvent), ex));
        }

        #endregion
    }
}
