using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaFacade.Interfaces;

namespace SeldaNix.MediaFacade {
    /// <summary>
    /// Per-stream source that uses plain delegate properties rather than events, so each callback
    /// holds at most one delegate and setting it replaces the previous one.
    /// </summary>
    public class MediaStreamEventSourceBase : EventSourceBase, IMediaStreamEventSource, IMediaStreamEventEmitter {

        /// <summary>
        /// Rejects an invalid key, so MediaStreamKey is valid for the whole lifetime of the
        /// instance.
        /// </summary>
        protected MediaStreamEventSourceBase(MediaStreamKey mediaStreamKey) {
            if (!mediaStreamKey.IsValid())
                throw new ArgumentException("Value should be valid.", nameof(mediaStreamKey));
            MediaStreamKey = mediaStreamKey;
        }

        #region IMediaStreamEventSource Implementation

        /// <summary>
        /// Calls <see cref="MediaStreamEventSourceBase.FrameArrivedCallback" /> with the specified video frame,
        /// if events can currently be raised and <see cref="MediaStreamEventSourceBase.FrameArrivedCallback"/> != <c>null</c>.
        /// Otherwise, this method has no effect.
        /// </summary>
        /// <param name="videoFrame">A <see cref="VideoFrame" /> of next frame arrived</param>
        public virtual void RaiseFrameArrivedCallback(VideoFrame videoFrame) {
            // When events cannot be raised, frames are dropped silently rather than queued. The
            // property is read once into a local, so the check and the call use the same delegate.
            var frameArrivedCallback = FrameArrivedCallback;
            if (!CanRaiseEvent() || frameArrivedCallback == null)
                return;

            // Invoked synchronously on the caller's thread; an exception thrown by the callback
            // propagates to whoever raised the frame.
            frameArrivedCallback(videoFrame);
        }

        /// <summary>
        /// Calls <see cref="MediaStreamEventSourceBase.FrameSizeChangedCallback" /> with the specified video frame,
        /// if events can currently be raised and <see cref="MediaStreamEventSourceBase.FrameSizeChangedCallback"/> != <c>null</c>.
        /// Otherwise, this method has no effect.
        /// </summary>
        /// <param name="videoFrame">A <see cref="VideoFrame" /> of next frame arrived</param>
        public virtual void RaiseFrameSizeChangedCallback(VideoFrame videoFrame) {
            var frameSizeChangedCallback = FrameSizeChangedCallback;
            if (!CanRaiseEvent() || frameSizeChangedCallback == null)
                return;

            frameSizeChangedCallback(videoFrame);
        }

        /// <summary>
        /// Calls <see cref="MediaStreamEventSourceBase.StreamErrorCallback"/> with the specified error code and message,
        /// if events can currently be raised and <see cref="MediaStreamEventSourceBase.StreamErrorCallback"/> != <c>null</c>.
        /// Otherwise, this method has no effect.
        /// </summary>
        public virtual void RaiseStreamErrorCallback(int errorCode, string errorMessage) {
            var streamErrorCallback = StreamErrorCallback;
            if (!CanRaiseEvent() || streamErrorCallback == null)
                return;

            // The error code and message are passed through unchanged, with no validation.
            streamErrorCallback(errorCode, errorMessage);
        }

        /// <summary>
        /// Gets the <see cref="MediaStreamKey" /> of this instance.
        /// </summary>
        /// <value>
        /// The <see cref="MediaStreamKey" /> passed to the constructor.
        /// </value>
        public MediaStreamKey MediaStreamKey { get; }


        /// <summary>
        /// Gets or sets the callback delegate that will be fired when a new video frame arrives.
        /// </summary>
        /// <value>
        /// Video <see cref="Action{VideoFrame}"/> callback delegate of <see cref="MediaStreamEventSourceBase"/> to invoke when a video frame arrives.
        /// </value>
        public Action<VideoFrame> FrameArrivedCallback { get; set; }

        /// <summary>
        /// Gets or sets the callback delegate that will be fired when video frame size is changed between two frames.
        /// </summary>
        /// <value>
        /// Video <see cref="Action{VideoFrame}" /> callback delegate of <see cref="MediaStreamEventSourceBase"/> to invoke when a video frame size is changed.
        /// </value>
        public Action<VideoFrame> FrameSizeChangedCallback { get; set; }

        /// <summary>
        /// Gets or sets the callback delegate that will be fired when a stream error has occurred.
        /// </summary>
        /// <value>
        /// An <see cref="Action{Int32, String}" /> callback delegate of MediaStreamEventSource to invoke when a stream error has occurred.
        /// </value>
        public Action<int, string> StreamErrorCallback { get; set; }

        #endregion

        protected override void OnSubscribe() {
        }

        protected override void OnUnsubscribe() {
        }

    }
}
