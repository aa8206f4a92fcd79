using System;
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaFacade.Interop;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// The event source for receiving native video frame events.
    /// </summary>
    [Logger(Name="MediaStreamEventSource")]
    internal class MediaStreamEventSource : MediaStreamEventSourceBase
    {
        /// <summary>
        /// The sequence number generator to track the object id.
        /// </summary>
        private static readonly SequenceNumberGenerator SequenceNumberGenerator = new SequenceNumberGenerator();

        /// <summary>
        /// The video frame manager.
        /// </summary>
        private readonly VideoFrameManager videoFrameManager;

        /// <summary>
        /// The native callback handler for the arrival of a video frame.
        /// </summary>
        private readonly FrameArrivedCallback frameArrivedCallback;

        /// <summary>
        /// The native callback handler for the change of video frame size.
        /// </summary>
        private readonly FrameSizeChangedCallback frameSizeChangedCallback;

        /// <summary>
        /// The native callback handler for the native video stream error.
        /// </summary>
        private readonly StreamErrorCallback streamErrorCallback;

        /// <summary>
        /// Gets/sets the media client handle.
        /// </summary>
        protected MediaClientHandle Handle { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamEventSource"/> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle.</param>
        /// <param name="mediaStreamKey">The media stream key.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the media client handle is null.</exception>
        public MediaStreamEventSource(MediaClientHandle mediaClientHandle, MediaStreamKey mediaStreamKey)
            : this(mediaClientHandle, mediaStreamKey, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamEventSource"/> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle.</param>
        /// <param name="mediaStreamKey">The media stream key.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the media client handle is null.</exception>
        public MediaStreamEventSource(MediaClientHandle mediaClientHandle, MediaStreamKey mediaStreamKey, ILoggerFacade loggerFacade)
            : base(mediaStreamKey)
        {
            Handle = mediaClientHandle ?? throw new ArgumentNullException("mediaClientHandle");

            // 1) Cache the remaining arguments
            this.videoFrameManager = new VideoFrameManager(mediaStreamKey);

            // 2) Cache the native listener callback pairs
            this.frameArrivedCallback = this.OnFrameArrivedCallback;
            // As with the attached and detached delegates, these fields keep the delegates alive
            // while native code holds pointers to them; without them the collector could free a
            // delegate that is still registered.
            this.frameSizeChangedCallback = this.OnFrameSizeChangedCallback;
            this.streamErrorCallback = this.OnStreamErrorCallback;

            // 3) Initialize the Object Id and Object Name (for debugging purposes)
            this.ObjectId = SequenceNumberGenerator.GetNext();
            // The sequence number makes names unique per instance, so two sources for the same
            // stream key can be told apart in the log.
            this.ObjectName = $"{this.MediaStreamKey}-{this.ObjectId}";
            this.Logger = new LazyLogger($"{nameof(MediaStreamEventSource)}[{this.ObjectName}]", loggerFacade);

            // 4) Trace [LAST]
            this.Logger.Trace("Created");
        }

        /// <summary>
        /// Handles the OnSubscribe event of the base event source object.
        /// </summary>
        protected override void OnSubscribe()
        {
            // Throws on a missing, invalid or closed handle before any native registration is
            // attempted.
            AssertMediaClientHandle();

            RegisterMediaStreamListeners();
        }

        /// <summary>
        /// Handles the OnUnsubscribe event of the base event source object.
        /// </summary>
        protected override void OnUnsubscribe()
        {
            // Returns quietly after disposal or when the handle cannot be used, so unsubscribe
            // never throws.
            if (this.IsDisposed || !this.CheckMediaClientHandle())
            {
                return;
            }

            this.UnregisterMediaStreamListeners();
        }

        /// <summary>
        /// Assert the media client handle.
        /// </summary>
        /// <exception cref="SeldaNix.MediaFacade.Interop.MediaClientHandleException">Occurs when the media client handle is invalid.</exception>
        protected void AssertMediaClientHandle()
        {
            if (this.Handle == null)
            {
                throw new MediaClientHandleException("Media client handle is not set");
            }

            if (this.Handle.Handle == null)
            {
                throw new MediaClientHandleException("Media client handle is null");
            }

            if (this.Handle.Handle.IsInvalid)
            {
                throw new MediaClientHandleException("Media client handle is invalid");
            }

            if (this.Handle.Handle.IsClosed)
            {
                throw new MediaClientHandleException("Media client handle is closed");
            }
        }

        /// <summary>
        /// Checks the media client handle.
        /// </summary>
        /// <returns>True if the media client handle is valid, otherwise is not.</returns>
        protected bool CheckMediaClientHandle()
        {
            if (this.Handle?.Handle == null)
            {
                return false;
            }

            if (this.Handle.Handle.IsInvalid)
            {
                return false;
            }

            return !this.Handle.Handle.IsClosed;
        }

        /// <summary>
        /// Registers the native media stream listener callbacks.
        /// </summary>
        private void RegisterMediaStreamListeners()
        {
            // The model stream type is converted back to the native integer form, matching the
            // conversion made when unregistering.
            int streamType = MediaClientInteropAdapters.ToInteropType(this.MediaStreamKey.StreamType);
            if (!MediaClientAPI.RegisterMediaStreamListeners(this.Handle.Handle, streamType, this.MediaStreamKey.StreamIndex, this.frameArrivedCallback, this.frameSizeChangedCallback, this.streamErrorCallback))
            {
                // Logged here as well as thrown, so the failing stream key is written to this
                // instance's log even if the caller does not record the exception.
                this.Logger.Error($"Failed to register the native media stream event callbacks for media stream[{this.MediaStreamKey}].");
                throw new MediaFacadeMethodException("RegisterMediaStreamListeners", "Native media client method RegisterMediaStreamListeners has failed!");
            }

            // Log the registration
            this.Logger.Trace($"The native media stream event callbacks for media stream[{this.MediaStreamKey}] have been registered.");
        }

        /// <summary>
        /// Unregisters the native media stream listener callbacks.
        /// </summary>
        private void UnregisterMediaStreamListeners()
        {
            // Errors are swallowed so that unsubscribing always completes; the trace in finally is
            // written whether or not unregistering succeeded.
            try
            {
                // 1) Unregister the media stream callbacks
                if (this.Handle != null && this.Handle.IsValid)
                {
                    int streamType = MediaClientInteropAdapters.ToInteropType(this.MediaStreamKey.StreamType);
                    MediaClientAPI.UnregisterMediaStreamListeners(this.Handle.Handle, streamType, this.MediaStreamKey.StreamIndex);
                }
            }
            catch (Exception exception)
            {
                // 2) Log it and swallow it
                this.Logger.Error($"Failed to unsubscribe the media stream event callbacks for media stream[{this.MediaStreamKey}] - {exception}");
            }
            finally
            {
                // 3) Log the trace
                this.Logger.Trace($"The native media stream event callbacks for media stream[{this.MediaStreamKey}] have been unregistered.");
            }
        }

        /// <summary>
        /// Handles the native video frame arrived callback.
        /// </summary>
        /// <param name="videoType">Type of the video.</param>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <param name="buffer">Pointer to the video frame buffer.</param>
        /// <param name="width">The video frame width.</param>
        /// <param name="height">The video frame height.</param>
        /// <param name="csrc">The SSRC value</param>
        private void OnFrameArrivedCallback(int videoType, int bufferSize, IntPtr buffer, int width, int height, uint csrc)
        {
            // A frame is dropped when events cannot be raised or no FrameArrivedCallback is
            // attached, so no work is done on a frame nobody will receive.
            if (!this.CanRaiseEvent() || this.FrameArrivedCallback == null)
            {
                return;
            }

            // A video type that cannot be converted to VideoFrameType is dropped without an event
            // or a log entry.
            if (!videoType.TryConvertToVideoFrameType(out VideoFrameType videoFrameType))
            {
                return;
            }

            this.HandleFrameArrived(videoFrameType, bufferSize, buffer, width, height, csrc);
        }

        /// <summary>
        /// Handles the native video frame size changed callback.
        /// </summary>
        /// <param name="videoType">Type of the video.</param>
        /// <param name="buffer">Pointer to the video frame buffer.</param>
        /// <param name="width">The video frame width.</param>
        /// <param name="height">The video frame height.</param>
        private void OnFrameSizeChangedCallback(int videoType, IntPtr buffer, int width, int height)
        {
            if (!this.CanRaiseEvent() || this.FrameSizeChangedCallback == null)
            {
                return;
            }

            if (!videoType.TryConvertToVideoFrameType(out VideoFrameType videoFrameType))
            {
                return;
            }

            // The native size-change callback carries no buffer size, so 0 is passed in its place.
            this.HandleFrameSizeChanged(videoFrameType, 0, buffer, width, height);
        }

        /// <summary>
        /// Handles the native video error callback.
        /// </summary>
        /// <param name="errorCode">The media error code.</param>
        /// <param name="errorMessage">The error message.</param>
        private void OnStreamErrorCallback(int errorCode, string errorMessage)
        {
            // Errors are forwarded only while events can be raised and a StreamErrorCallback is
            // attached; otherwise they are dropped.
            if (!this.CanRaiseEvent() || this.StreamErrorCallback == null)
            {
                return;
            }

            this.RaiseStreamErrorCallback(errorCode, errorMessage);
        }

        /// <summary>
        /// Handles the frame arrived event.
        /// </summary>
        /// <param name="videoFrameType">Video Frame Type.</param>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <param name="buffer">Pointer to the video frame buffer.</param>
        /// <param name="width">The video frame width.</param>
        /// <param name="height">The video frame height.</param>
        /// <param name="csrc">The SSRC value</param>
        private void HandleFrameArrived(VideoFrameType videoFrameType, int bufferSize, IntPtr buffer, int width, int height, uint csrc)
        {
            VideoFrame videoFrame = this.videoFrameManager.BuildVideoFrame(videoFrameType, bufferSize, buffer, width, height, csrc);
            // A null frame from the manager means no event is raised for this callback.
            if (videoFrame == null)
            {
                return;
            }

            this.RaiseFrameArrivedCallback(videoFrame);
        }

        /// <summary>
        /// Handles the frame size changed event.
        /// </summary>
        /// <param name="videoFrameType">Video Frame Type.</param>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <param name="buffer">Pointer to the video frame buffer.</param>
        /// <param name="width">The video frame width.</param>
        /// <param name="height">The video frame height.</param>
        private void HandleFrameSizeChanged(VideoFrameType videoFrameType, int bufferSize, IntPtr buffer, int width, int height)
        {
            VideoFrame videoFrame = this.videoFrameManager.BuildVideoFrameForFrameSizeChanged(videoFrameType, bufferSize, buffer, width, height);
            // As with arrived frames, a null result from the manager suppresses the size-changed
            // event.
            if (videoFrame == null)
            {
                return;
            }

            this.RaiseFrameSizeChangedCallback(videoFrame);
        }
    }
}
