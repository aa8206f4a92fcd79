namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Aggregating media stream frame info for monitoring purposes.
    /// </summary>
    public class MediaStreamFrameInfo
    {
        /// <summary>
        /// Gets the stream.
        /// </summary>
        public IMediaStreamInfo MediaStream { get; private set; }

        /// <summary>
        /// Gets the frame counter.
        /// </summary>
        public long FrameCounter { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is frame marked.
        /// </summary>
        public bool IsFrameMarked { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamFrameInfo" /> class.
        /// </summary>
        /// <param name="mediaStream">The media stream.</param>
        public MediaStreamFrameInfo(IMediaStreamInfo mediaStream)
        {
            // The counter starts at zero and the mark is cleared, so a new instance always begins
            // unmarked.
            this.MediaStream = mediaStream;
            this.FrameCounter = 0;
            this.IsFrameMarked = false;
        }

        /// <summary>
        /// Increments the frame counter.
        /// </summary>
        public void IncrementFrameCounter()
        {
            // This is a plain increment with no lock, so concurrent callers can lose counts.
            this.FrameCounter++;
        }

        /// <summary>
        /// Checks the format csrc and update.
        /// </summary>
        /// <param name="mediaStreamInfo">The media stream information.</param>
        public bool CheckFormatAndCSRCAndUpdate(IMediaStreamInfo mediaStreamInfo)
        {
            // A null update is treated as "no change" rather than an error.
            if (mediaStreamInfo == null)
            {
                return false;
            }

            // Only the contributing source and the video frame format are compared; other
            // differences in the incoming stream info do not trigger a replacement.
            if (!(MediaStream.ContributingSource == mediaStreamInfo.ContributingSource && MediaStream.VideoFrameFormat == mediaStreamInfo.VideoFrameFormat))
            {
                // A new MediaStreamInfo is built from the incoming value rather than keeping the
                // caller's instance. The frame counter is left untouched.
                MediaStream = new MediaStreamInfo(mediaStreamInfo);
                return true;
            }

            return false;
        }
    }
}
