using System;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// Represents a video frame manager
    /// </summary>
    public class VideoFrameManager : DisposableObject
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="VideoFrameManager" /> class.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        public VideoFrameManager(MediaStreamKey mediaStreamKey)
        {
            // The key is used only to build ObjectName for identification.
            this.mediaStreamKey = mediaStreamKey;

            // Up to VideoFramePoolCapacity (10) frames are pooled and reused; each new frame is
            // created with the same "FIBER" tag as the size-change frames.
            videoFrameObjectPool =  new ObjectPool<VideoFrame>(() => new VideoFrame(MediaFacadeConstants.SourceKind), VideoFramePoolCapacity);

            // The static generator gives every manager a distinct id, so two managers for the same
            // stream key still get different names.
            ObjectId = SequenceNumberGenerator.GetNext();
            ObjectName = $"{nameof(VideoFrameManager)}-{mediaStreamKey}-{ObjectId}";
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases unmanaged and, optionally, managed resources.
        /// </summary>
        /// <param name="disposing">A value indicating whether managed resources should be released.</param>
        protected override void Dispose(bool disposing)
        {
            // Clearing the pool makes BuildVideoFrame return null after disposal.
            videoFrameObjectPool = null;

            base.Dispose(disposing);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether this instance can handle video frame the specified type.
        /// </summary>
        /// <param name="videoFrameType">The video frame type.</param>
        /// <returns>
        ///   <c>true</c> if this instance can handle video frame the specified type; otherwise, <c>false</c>.
        /// </returns>
        public bool CanHandleVideoFrame(VideoFrameType videoFrameType)
        {
            return videoFrameType == VideoFrameType.D3D11 ||
                videoFrameType == VideoFrameType.D3D9 ||
                videoFrameType == VideoFrameType.ARGB;
        }

        /// <summary>
        /// Builds the video frame.
        /// </summary>
        /// <param name="videoFrameType">Type of the video frame.</param>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="csrc">The csrc.</param>
        /// <returns>The video frame</returns>
        public VideoFrame BuildVideoFrame(VideoFrameType videoFrameType, int bufferSize, IntPtr buffer, int width, int height, uint csrc)
        {
            // Returns null both after disposal and for unsupported frame types; callers must
            // handle null.
            if (videoFrameObjectPool == null || !CanHandleVideoFrame(videoFrameType))
                return null;

            // Only one frame is handed out at a time: the new frame is taken from the pool before
            // the previous one goes back, so the two are never the same instance.
            var videoFrameToRelease = latestVideoFrame;
            var videoFrame = videoFrameObjectPool.Get();

            if (videoFrameToRelease != null)
            {
                // The previous frame is returned to the pool here, so a caller must not keep using
                // it once another frame has been built.
                videoFrameObjectPool.Release(videoFrameToRelease);
            }

            switch (videoFrameType)
            {
                // Both hardware surface types use the pointer-based Update overload; only the
                // software bitmap needs the buffer size.
                case VideoFrameType.D3D11:
                    videoFrame.Update(buffer, width, height, csrc);
                    break;

                case VideoFrameType.D3D9:
                    videoFrame.Update(buffer, width, height, csrc);
                    break;

                case VideoFrameType.ARGB:
                    videoFrame.Update(width, height, buffer, bufferSize, csrc);
                    break;
            }

            latestVideoFrame = videoFrame;
            return latestVideoFrame;
        }

        /// <summary>
        /// Builds the video frame for frame size changed.
        /// </summary>
        /// <param name="videoFrameType">Type of the video frame.</param>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns>
        /// The video frame
        /// </returns>
        public VideoFrame BuildVideoFrameForFrameSizeChanged(VideoFrameType videoFrameType,
            int bufferSize, IntPtr buffer, int width, int height)
        {
            // This path does not use the pool and returns new frames that are independent of
            // latestVideoFrame.
            if (!CanHandleVideoFrame(videoFrameType))
                return null;

            VideoFrame videoFrame = null;

            switch (videoFrameType)
            {
                case VideoFrameType.D3D11:
                    var direct3DSurface = new Direct3DSurface(buffer, width, height);
                    videoFrame = new VideoFrame(direct3DSurface, new VideoFrameFormat(width, height), MediaFacadeConstants.SourceKind);
                    break;

                case VideoFrameType.D3D9:
                    var direct3DSurface2 = new Direct3DSurface(buffer, width, height);
                    videoFrame = new VideoFrame(direct3DSurface2, new VideoFrameFormat(width, height), MediaFacadeConstants.SourceKind);
                    break;

                case VideoFrameType.ARGB:
                    // The software case ignores the buffer and produces a transparent placeholder
                    // of the new size.
                    var bitmap = new SoftwareBitmap(new SolidColorFrameReference(width, height, HexColor.Transparent));
                    videoFrame = new VideoFrame(bitmap, new VideoFrameFormat(width, height), MediaFacadeConstants.SourceKind);
                    break;
            }

            return videoFrame;
        }

        public void Reset()
        {
            // The last frame is dropped without being returned to the pool, so the next build does
            // not release it.
            latestVideoFrame = null;
        }
        #endregion

        #region Fields

        private static readonly SequenceNumberGenerator SequenceNumberGenerator = new SequenceNumberGenerator();

        /// <summary>
        /// Pool capacity per manager.
        /// </summary>
        private const int VideoFramePoolCapacity = 10;

        /// <summary>
        /// The media stream key.
        /// </summary>
        private readonly MediaStreamKey mediaStreamKey;

        private ObjectPool<VideoFrame> videoFrameObjectPool;

        private VideoFrame latestVideoFrame;

        #endregion
    }
}
