/*
 * Turns remoting frame notifications for one media stream into video frame callbacks. The internal
 * raise methods build a frame through this instance's RemotingVideoFrameManager and hand it to the
 * base class raise methods. Each instance draws an ObjectId from one generator held in a static
 * field shared by every instance, and builds its name and logger from it.
 */
using System;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaFacade.Core;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    ///     Provides an event source for remoting media streams.
    /// </summary>
    public class RemotingMediaStreamEventSource : MediaStreamEventSourceBase
    {
        public RemotingMediaStreamEventSource(MediaStreamKey mediaStreamKey)
            : this(mediaStreamKey, null)
        {
        }

        public RemotingMediaStreamEventSource(MediaStreamKey mediaStreamKey, ILoggerFacade loggerFacade)
            : base(mediaStreamKey)
        {
            // Create the video frame builder
            videoFrameManager = new RemotingVideoFrameManager(mediaStreamKey);

            // Set the object id
            ObjectId = SequenceNumberGenerator.GetNext();

            // Set the object name
            ObjectName = $"{MediaStreamKey}-{ObjectId}";

            // Create the logger
            Logger = new LazyLogger($"RemotingMediaStreamEventSource[{ObjectName}]", loggerFacade);
            Logger.Trace("Created");
        }

        internal void RaiseFrameArrivedCallback(VideoFrameFormat videoFrameFormat, uint contributingSource)
        {
            // Checked before building, so no frame is built when events cannot be raised or no
            // callback would receive it.
            if (!CanRaiseEvent() || FrameArrivedCallback == null)
            {
                return;
            }

            // Build the video frame
            var frame = videoFrameManager.BuildVideoFrame(
                VideoFrameType.RemotingBitmap, 0, IntPtr.Zero,
                videoFrameFormat.Width, videoFrameFormat.Height, contributingSource);
            // A null frame from the manager means no callback is raised.
            if (frame == null)
            {
                return;
            }

            RaiseFrameArrivedCallback(frame);
        }

        internal void RaiseFrameSizeChangedCallback(VideoFrameFormat videoFrameFormat)
        {
            if (!CanRaiseEvent() || FrameSizeChangedCallback == null)
            {
                return;
            }

            // Build the video frame for frame size change event
            var frame = videoFrameManager.BuildVideoFrameForFrameSizeChanged(
                VideoFrameType.RemotingBitmap,
                0,
                IntPtr.Zero,
                videoFrameFormat.Width,
                videoFrameFormat.Height);
            if (frame == null)
            {
                return;
            }

            // Raise the event callback
            RaiseFrameSizeChangedCallback(frame);
        }

        private readonly RemotingVideoFrameManager videoFrameManager;
        private static readonly SequenceNumberGenerator SequenceNumberGenerator = new SequenceNumberGenerator();
    }
}
