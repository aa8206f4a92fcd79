/*
 * Holds the current VideoFrame together with presentation flags and caller data, and stamps
 * SystemRelativeTime with Stopwatch.GetTimestamp after each update. Replacing the whole frame
 * swaps the reference with Interlocked.Exchange, while the format and CSRC updates change the
 * current frame in place.
 */
using System.Diagnostics;
using System.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;


namespace SeldaNix.MediaClient.DTOs
{
    public sealed class VideoFrameReference
    {
        #region Member Variables
        private VideoFrame videoFrame = VideoFrame.MakeEmpty();
        #endregion


        #region Properties
        /// <summary>
        /// Raw Stopwatch ticks; divide by Stopwatch.Frequency to get seconds.
        /// </summary>
        public long SystemRelativeTime { get; private set; }

        public VideoFrame VideoFrame { 
            get
            {
                return videoFrame;
            }
        }

        public bool ShouldPresent { get; set; } = true;

        public bool? ShouldRetainLastFrame { get; set; } = null;

        public object UserData { get; set; } = null;
        #endregion
        
        
        #region Public API
        public void Update(VideoFrame newValue)
        {
            if (newValue != null)
            {
                Interlocked.Exchange(ref videoFrame, newValue);
            }
            else
            {
                // A null frame is replaced by an empty one, so VideoFrame never returns null.
                Interlocked.Exchange(ref videoFrame, VideoFrame.MakeEmpty());
            }
            SystemRelativeTime = Stopwatch.GetTimestamp();
        }

        public void Update(VideoFrameFormat newValue)
        {
            if (newValue == null)
            {
                // A null format returns early and leaves the timestamp unchanged.
                return;
            }
            videoFrame.Update(newValue);
            SystemRelativeTime = Stopwatch.GetTimestamp();
        }

        public void Update(CSRCKey newValue)
        {
            videoFrame.Update(newValue);
            SystemRelativeTime = Stopwatch.GetTimestamp();
        }
        #endregion
    }

}
