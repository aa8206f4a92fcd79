/*
 * Formats video frame statistics into Info log lines for received frames, requested frames, size
 * changes and summaries. Each method reads counts and frame rate from an IMediaFrameStatistics
 * and, where a frame is passed, describes that frame. A null logger or statistics object, or a
 * null frame where one is taken, makes the method return without logging.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using System;

namespace SeldaNix.MediaClient.Utilities
{
    public static class MediaFrameLoggerHelper
    {
        /// <summary>
        /// The frame rate is cast to int, which drops the fraction, so 29.97 is logged as 29; it
        /// shows as N/A when IsFrameRateAvailable is false. A count of 1 logs a first-frame line
        /// without count or FPS.
        /// </summary>
        public static void LogFrameReceived(ILogger logger, IMediaFrameStatistics statistics, VideoFrame videoFrame)
        {
            if (logger == null || statistics == null || videoFrame == null)
                return;

            // Get the current frame count
            uint frameCount = statistics.FrameCount;

            // Get the current frame rate
            int frameRate = (int)statistics.FrameRate.GetDecimal();

            // Convert to string
            string frameRateString = statistics.IsFrameRateAvailable
                ? string.Format("{0}", frameRate)
                : "N/A";

            string videoInfo = string.Empty;
            // Prefers the Direct3D surface, then the software bitmap; otherwise it builds a
            // fallback from the data type, whichever surface object is non-null, the video format
            // and the CSRC.
            if (videoFrame.HasDirect3DSurface())
                videoInfo = videoFrame.Direct3DSurface.ToString();
            else if (videoFrame.HasSoftwareBitmap())
                videoInfo = videoFrame.SoftwareBitmap.ToString();
            else
                videoInfo = videoFrame.VideoDataType + "(" + (videoFrame.Direct3DSurface?.ToString() != null ? "D3D surface" :
                    (videoFrame.SoftwareBitmap != null ? "SoftwareBitmap"  :"No surface")) +")"+"("+videoFrame.VideoFormat.ToString()+")(CSRC - "+videoFrame.CSRC.ToString()+")";

            // Log
            logger.Info(frameCount == 1
                ? "First frame received - " + videoInfo
                : string.Format("Frame [{0}] received - {1}, FPS: {2}",
                    frameCount, videoInfo, frameRateString));
        }

        /// <summary>
        /// Logs the frame count at which the format changed, together with the new VideoFormat; the
        /// frame rate is not read here.
        /// </summary>
        public static void LogFrameSizeChanged(ILogger logger, IMediaFrameStatistics statistics, VideoFrame videoFrame)
        {
            if (logger == null || statistics == null || videoFrame == null)
                return;

            // Get the current frame count
            uint frameCount = statistics.FrameCount;

            VideoFrameFormat videoFrameFormat = videoFrame.VideoFormat;

            // Log
            logger.Info(string.Format("Frame size changed at frame [{0}] - VideoFormat: {1}", frameCount, videoFrameFormat));
        }

        /// <summary>
        /// Uses the same count and FPS formatting as LogFrameReceived, but for frames requested
        /// rather than received.
        /// </summary>
        public static void LogFrameRequested(ILogger logger, IMediaFrameStatistics statistics, VideoFrame videoFrame)
        {
            if (logger == null || statistics == null || videoFrame == null)
                return;

            // Get the current frame count
            uint frameCount = statistics.FrameCount;

            // Get the current frame rate
            int frameRate = (int)statistics.FrameRate.GetDecimal();

            // Convert to string
            string frameRateString = statistics.IsFrameRateAvailable
                ? string.Format("{0}", frameRate)
                : "N/A";

            // Unlike LogFrameReceived there is no fallback here, so a frame with neither surface
            // logs an empty description.
            string videoInfo = string.Empty;
            if (videoFrame.HasDirect3DSurface())
                videoInfo = videoFrame.Direct3DSurface.ToString();
            else if (videoFrame.HasSoftwareBitmap())
                videoInfo = videoFrame.SoftwareBitmap.ToString();

            // Log
            logger.Info(frameCount == 1
                ? "First frame requested - " + videoInfo
                : string.Format("Frame [{0}] requested - {1}, FPS: {2}",
                    frameCount, videoInfo, frameRateString));
        }

        /// <summary>
        /// A non-blank message is prefixed to the summary; e.g. "Stats" with 120 frames, 2 errors
        /// and 30 FPS gives "Stats - Frame Count: [120] - Frame Errors: 2 - FPS: 30".
        /// </summary>
        public static void LogFrameStatistics(ILogger logger, IMediaFrameStatistics statistics, string message)
        {
            if (logger == null || statistics == null)
                return;

            // Get the frame count
            uint frameCount = statistics.FrameCount;

            // The frame error count
            uint frameErrorCount = statistics.FrameErrorCount;

            // Get the current frame rate
            int frameRate = (int)statistics.FrameRate.GetDecimal();

            // Convert to string
            string frameRateString = statistics.IsFrameRateAvailable
                ? string.Format("{0}", frameRate)
                : "N/A";

            // Log the frame statistics
            logger.Info(string.IsNullOrWhiteSpace(message)
                ? string.Format("Frame Count: [{0}] - Frame Errors: {1} - FPS: {2}", frameCount, frameErrorCount, frameRateString)
                : string.Format("{0} - Frame Count: [{1}] - Frame Errors: {2} - FPS: {3}", message, frameCount, frameErrorCount, frameRateString));
        }

        /// <summary>
        /// Reports FrameCount as the number of frames requested, plus the error count, with no
        /// frame rate; a blank message drops the prefix.
        /// </summary>
        public static void LogFrameRequestedStatistics(ILogger logger, IMediaFrameStatistics statistics, string message)
        {
            if (logger == null || statistics == null)
                return;

            // Get the frame count
            uint frameCount = statistics.FrameCount;

            // The frame error count
            uint frameErrorCount = statistics.FrameErrorCount;

            // Log the frames requested statistics
            logger.Info(string.IsNullOrWhiteSpace(message)
                ? string.Format("Frames Requested: [{0}] - Frame Errors: {1}", frameCount, frameErrorCount)
                : string.Format("{0} - Frames Requested: [{1}] - Frame Errors: {2}", message, frameCount, frameErrorCount));
        }
    }
}
