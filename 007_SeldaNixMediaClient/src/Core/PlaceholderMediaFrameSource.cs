namespace SeldaNix.MediaClient.Core
{
    using System;
    using System.Threading.Tasks;
    using Logging;
    using Logging.Interfaces;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Exceptions;
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>A media frame source.</summary>
    /// <remarks>Implementation is based on strategy of appending video frame to an end of a video frame queue.</remarks>
    public class PlaceholderMediaFrameSource : DisposableObject, IMediaFrameSource
    {
        // Static Variables

        /// <summary>A sequence number generator.</summary>
        private static readonly SequenceNumberGenerator SequenceNumberGenerator = new SequenceNumberGenerator();

        // Instance Variables

        /// <summary>A logger.</summary>
        private readonly ILogger logger;

        /// <summary>Information describing the media frame source.</summary>
        private readonly MediaFrameSourceInfo mediaFrameSourceInfo;

        /// <summary>The next video frame.</summary>
        private VideoFrame nextVideoFrame;

        /// <summary>The next video frame reference holder.</summary>
        private readonly VideoFrameReference nextVideoFrameReference = new VideoFrameReference();

        /// <summary>The empty video frame reference holder.</summary>
        private readonly VideoFrameReference emptyVideoFrameReference = new VideoFrameReference();
        // Constructors

        /// <summary>Default constructor.</summary>
        public PlaceholderMediaFrameSource() { this.logger = new LazyLogger("PlaceholderMediaFrameSource", null); }

        /// <summary>Initializes a new instance of the PlaceholderMediaFrameSource class.</summary>
        /// <param name="streamKey">The key to use for fetching the media stream.</param>
        public PlaceholderMediaFrameSource(StreamKey streamKey) : this(streamKey, null) { }

        /// <summary>Initializes a new instance of the PlaceholderMediaFrameSource class.</summary>
        /// <param name="streamKey">     The key to use for fetching the media stream.</param>
        /// <param name="loggerFacade">  The logger factory.</param>
        public PlaceholderMediaFrameSource(StreamKey streamKey, ILoggerFacade loggerFacade)
        {
            // This runs first because it throws ArgumentException for unsupported categories,
            // before an id is taken from the shared generator.
            this.mediaFrameSourceInfo = CreateMediaFrameSourceInfo(streamKey);

            // The generator is static and keyed by the stream key text, so every source built for
            // the same key gets a distinct id, which makes the name unique, as in "key-1",
            // "key-2".
            this.ObjectId = SequenceNumberGenerator.GetNext(streamKey.ToString());
            this.ObjectName = $"{streamKey}-{this.ObjectId}";

            // The logger is created with a possibly null facade; the parameterless constructor
            // also creates a logger but leaves ids and source info unset.
            this.logger = new LazyLogger($"PlaceholderMediaFrameSource[{this.ObjectName}]", loggerFacade);

            this.logger.Trace("Created");
        }

        // Delegates and Events

        /// <summary>Event queue for all listeners interested in FrameArrived events.</summary>
        public event EventHandler FrameArrived;

        /// <summary>Event queue for all listeners interested in Updated events.</summary>
        public event EventHandler Updated;

        // Properties

        /// <summary>Gets a value indicating whether this instance has started.</summary>
        public bool IsStarted { get; private set; }

        /// <summary>Gets a value indicating whether this instance has closing.</summary>
        public bool IsClosing { get; private set; }

        /// <summary>Gets a value indicating whether this instance has closed.</summary>
        public bool IsClosed { get; private set; }

        /// <summary>Gets the source information.</summary>
        public MediaFrameSourceInfo SourceInfo => this.mediaFrameSourceInfo;

        /// <summary>Gets information describing the frame.</summary>
        public MediaFrameStatistics FrameStatistics => new MediaFrameStatistics();

        /// <summary>Gets information describing the stream.</summary>
        public VideoStreamStats StreamStatistics => new VideoStreamStats();

        /// <summary>Gets or sets a value indicating whether we should retain last frame.</summary>
        public bool? ShouldRetainLastFrame { get; set; }

        /// <summary>Gets or sets the tag.</summary>
        public object Tag { get; set; }

        // Methods

        /// <summary>Starts this instance.</summary>
        public void Start() => this.Start(null);

        // ReSharper disable once RedundantOverload.Global
        /// <summary>Starts this instance.</summary>
        /// <exception cref="MediaFrameSourceClosedException">Thrown when the media frame source is closing or has closed.</exception>
        /// <param name="initialFrame">The initial video frame.</param>
        public void Start(VideoFrame initialFrame)
        {
            // Start throws on a disposed, closing or closed source, while a second Start on a
            // running source only logs a warning and leaves the held frame unchanged.
            this.AssertDisposed();
            this.AssertClosed();

            if (this.IsStarted)
            {
                this.logger.Warn("Already started");
                return;
            }

            this.StartInternal(initialFrame);
        }

        /// <summary>Stops this instance.</summary>
        public void Stop()
        {
            // Stop on a closed or disposed source is a silent no-op, unlike Start, which throws.
            if (this.CheckIfClosed() || this.CheckDisposed())
            {
                return; // Re-entrance!
            }

            this.StopInternal();
        }

        /// <summary>Closes this instance.</summary>
        public void Close()
        {
            if (this.CheckIfClosed() || this.CheckDisposed())
            {
                return; // Re-entrance!
            }

            this.CloseInternal();
        }

        /// <summary>Resets this instance.</summary>
        public void Reset()
        {
            if (this.CheckDisposed() || this.CheckIfClosed())
            {
                return; // Re-entrance or closed, return empty
            }

            // Reset replaces the held frame with an empty frame rather than null, so
            // TryAcquireLatestFrame keeps returning the live reference, now holding the empty
            // frame.
            this.nextVideoFrame = VideoFrame.MakeEmpty();
            // Updating the holder here makes a reference handed out earlier show the empty frame
            // at once, before any new acquire.
            this.nextVideoFrameReference.Update(this.nextVideoFrame);

            // Notify user that one frame has arrived.
            this.Updated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Resets this instance.</summary>
        public async Task ResetAsync()
        {
            if (this.CheckDisposed() || this.CheckIfClosed())
            {
                return; // Re-entrance or closed, return empty
            }

            // Reset runs on a thread-pool thread and checks its guard again there, since the
            // source may have been closed or disposed in between.
            await Task.Run(() =>
            {
                this.Reset();
            }).ConfigureAwait(false);
        }

        /// <summary>Sends a video frame.</summary>
        /// <param name="videoFrame">               The video frame.</param>
        public void SendVideoFrame(VideoFrame videoFrame)
        {
            // A null frame is stored, so a later acquire returns the empty reference, but no
            // FrameArrived is raised for it.
            this.nextVideoFrame = videoFrame;

            if (this.nextVideoFrame != null)
            {
                this.FrameArrived?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Attempts to capture last frame.</summary>
        /// <remarks>Please use the AsyncApi instead.</remarks>
        /// <returns>The last frame.</returns>
        public VideoFrameReference TryAcquireLatestFrame()
        {
            if (this.CheckIfClosed() || this.CheckDisposed())
            {
                this.logger.Warn("Latest frame being requested after the media frame source has been closed");
                // Closed, closing, disposed and no-frame cases all return the one shared empty
                // holder, which is never updated, so callers always get an object and never null.
                return this.emptyVideoFrameReference;
            }

            if (this.nextVideoFrame == null)
            {
                return this.emptyVideoFrameReference;
            }

            // The same reference holder is updated and returned on every call, so a caller keeping
            // the result sees it change on the next acquire or Reset.
            this.nextVideoFrameReference.Update(this.nextVideoFrame);
            return this.nextVideoFrameReference;
        }

        /// <summary>Executes the media error action.</summary>
        /// <param name="mediaFrameError">  Information describing the media frame error.</param>
        public void OnMediaError(MediaFrameError mediaFrameError) { }

        /// <summary>Assert closed.</summary>
        /// <exception cref="MediaFrameSourceClosedException">Thrown when the media frame source is closing or has closed.</exception>
        protected void AssertClosed()
        {
            if (this.IsClosed || this.IsClosing)
            {
                throw new MediaFrameSourceClosedException(this.mediaFrameSourceInfo?.DeepCopy(), "The media frame source is closing or has closed");
            }
        }

        /// <summary>Check if it has closing or has closed.</summary>
        /// <returns>True if closing or closed, false if not.</returns>
        protected bool CheckIfClosed() => this.IsClosed || this.IsClosing;

        /// <summary>Starts the internal.</summary>
        /// <param name="initialFrame">The initial frame.</param>
        protected void StartInternal(VideoFrame initialFrame)
        {
            // The initial frame is delivered before IsStarted is set, so FrameArrived handlers for
            // it still see IsStarted as false; a null initial frame raises no event.
            this.SendVideoFrame(initialFrame);

            this.IsStarted = true;

            this.logger.Info(initialFrame != null ? "Started with an initial or preset video frame" : "Started");
        }

        /// <summary>Stops this instance.</summary>
        protected void StopInternal()
        {
            this.FlushVideoBufferInternal();

            this.IsStarted = false;

            this.logger.Info("Stopped");
        }

        /// <summary>Closes this instance.</summary>
        protected void CloseInternal()
        {
            // Dispose reaches this method without the public Close check, so the guard is repeated
            // here to keep a second close from re-raising the flush callbacks.
            if (this.IsClosing || this.IsClosed)
            {
                return;
            }

            // Setting IsClosing first makes a nested Close, Stop or Reset from an event handler
            // return early instead of flushing again.
            this.IsClosing = true;

            // The flush runs while IsClosing is true, so a listener calling TryAcquireLatestFrame
            // from the callback gets the empty reference rather than the held frame.
            this.FlushVideoBufferInternal();

            this.IsStarted = false;
            this.IsClosing = false;
            this.IsClosed = true;

            this.logger.Info("Closed");
        }

        /// <summary>Releases the unmanaged resources used by the PlaceholderMediaFrameSource and
        /// optionally releases the managed resources.</summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only
        /// unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose only forwards to the base class, so the close and its callbacks run
            // at most once.
            if (this.CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                this.logger?.Trace("Disposing");

                this.IsDisposing = true;

                // Closing from Dispose raises the flush callbacks; an exception thrown by a
                // listener is caught and logged so the base dispose still runs.
                this.CloseInternal();
            }
            catch (Exception e)
            {
                this.logger?.Error($"An exception occurred while disposing component - {e}");
            }
            finally
            {
                this.logger?.Trace("Disposed");
                
                // Call the base class' dispose method.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Raises FrameArrived three times in a row and never changes nextVideoFrame, so each
        /// listener that pulls via TryAcquireLatestFrame sees the same held frame on each call.
        /// Stop and Close both depend on this to drain listeners before their state changes.
        /// </summary>
        protected void FlushVideoBufferInternal()
        {
            // Trigger 3 callbacks to flush the underlying frame source.
            this.FrameArrived?.Invoke(this, EventArgs.Empty);
            this.FrameArrived?.Invoke(this, EventArgs.Empty);
            this.FrameArrived?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Creates media frame source information.</summary>
        /// <exception cref="ArgumentException">Thrown when one or more arguments have unsupported or illegal
        /// values.</exception>
        ///
        /// <param name="streamKey">The key to use for fetching the media stream.</param>
        ///
        /// <returns>The new media frame source information.</returns>
        private static MediaFrameSourceInfo CreateMediaFrameSourceInfo(StreamKey streamKey)
        {
            // NOTE Change this if new category is added
            switch (streamKey.Category)
            {
                // Content streams are described by the media stream key, main video by the
                // participant key; any other category falls through to the exception.
                case StreamCategory.MediaStream:
                    return new MediaFrameSourceInfo(streamKey, new MediaStreamInfo(streamKey.GetMediaStreamKey()));
                case StreamCategory.Participant:
                    return new MediaFrameSourceInfo(streamKey, new MediaStreamInfo(streamKey.GetParticipantKey()));
            }

            throw new ArgumentException("Invalid stream key");
        }
    }
}
