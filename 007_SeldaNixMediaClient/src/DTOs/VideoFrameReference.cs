/*
 * Keeps the latest VideoFrame with a Stopwatch timestamp of its last change, plus an opaque
 * UserData slot for the caller. The frame reference is swapped atomically, while format and CSRC
 * updates change the current frame in place.
 */
using System.Diagnostics;
using System.Threading;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// This member is not intended to be called outside of this namespace, and will be
    /// changing soon.
    /// </summary>
    /// <remarks>Video Frame Reference.
    /// </remarks>
    public sealed class VideoFrameReference
    {
        #region Member

        private VideoFrame videoFrame = VideoFrame.MakeEmpty();

        /// <summary>
        /// long.MinValue marks that no Update has run yet; later values are raw Stopwatch ticks.
        /// </summary>
        public long SystemRelativeTime { get; private set; } = long.MinValue;

        #endregion

        #region Properties

        public VideoFrame VideoFrame => videoFrame;

        public object UserData { get; set; }

        #endregion

        public void Update(VideoFrame newValue)
        {
            if (null != newValue)
            {
                Interlocked.Exchange(ref videoFrame, newValue);
            }
            else
            {
                // A null frame becomes a fresh empty frame, so VideoFrame never returns null.
                Interlocked.Exchange(ref videoFrame, VideoFrame.MakeEmpty());
            }

            SystemRelativeTime = Stopwatch.GetTimestamp();
        }

        public void Update(VideoFrameFormat newValue)
        {
            if (newValue == null) return;
            videoFrame.Update(newValue);
            SystemRelativeTime = Stopwatch.GetTimestamp();
        }

        public void Update(CSRCKey newValue)
        {
            videoFrame.Update(newValue);
            SystemRelativeTime = Stopwatch.GetTimestamp();
        }
    }
}
