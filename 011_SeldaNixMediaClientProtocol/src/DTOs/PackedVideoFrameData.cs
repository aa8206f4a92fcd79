using System;

namespace SeldaNix.MediaClient.Protocol.DTOs
{
    using SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// Packed video frame data.
    /// </summary>
    public class PackedVideoFrameData
    {
        /// <summary>
        /// Packed video frame data.
        /// </summary>
        public VideoFrameData VideoFrameData { get; set; }

        /// <summary>
        /// Original video frame width, before downscale.
        /// </summary>
        public int OriginalWidth { get; set; }

        /// <summary>
        /// Original video frame height, before downscale.
        /// </summary>
        public int OriginalHeight { get; set; }

        /// <summary>
        /// Original image mime type.
        /// </summary>
        public String OriginalMimeType { get; set; }
    }
}
