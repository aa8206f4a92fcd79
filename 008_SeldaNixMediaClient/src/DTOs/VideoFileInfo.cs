using System;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// A structure that contains the information about the Video File which can be used to request Video Capture
    /// </summary> 
    [System.Serializable]
    public struct VideoFileInfo
    {
        /// <summary>
        /// The width of the captured video stream
        /// </summary>
        public int Width;

        /// <summary>
        /// The height of the captured video stream
        /// </summary>
        public int Height;

        /// <summary>
        /// The expected bit rate of the video capture. This is not currently used but will be in future
        /// </summary>
        public int BitRate;

        /// <summary>
        /// The media source descriptor of the video stream to captured.
        /// </summary>
        public System.Uri File;
    }
}
