/*
 * Supplies solid-color placeholder video frames for one media stream, sized to whatever width and
 * height the caller reports. The constructor fixes a placeholder color once from user settings and
 * the stream type. The build methods then go through GetVideoFrame, which reuses the cached frame
 * and bitmap while the size stays the same and builds new ones under a shared lock when it
 * changes. Reset drops both cached objects so the next build starts fresh.
 */
using SeldaNix.Logging;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using System;
using Properties = SeldaNix.MediaFacade.Properties;

namespace SeldaNix.MediaFacade.Core
{
    public class RemotingVideoFrameManager : DisposableObject
    {
        private static readonly SequenceNumberGenerator SequenceNumberGenerator = new SequenceNumberGenerator();

        private readonly MediaStreamKey             mediaStreamKey;
        /// <summary>
        /// Chosen once in the constructor, so later changes to the settings don't reach an existing
        /// instance.
        /// </summary>
        private readonly HexColor                   colorPalette;
        /// <summary>
        /// Guards the two cached fields below. GetVideoFrame and GetSoftwareBitmap both take it,
        /// and the nesting works because C# locks are reentrant for the same thread.
        /// </summary>
        private readonly object                     streamLocker = new object();
        private          SoftwareBitmap             softwareBitmap;
        private          VideoFrame                 videoFrame;

        public RemotingVideoFrameManager(MediaStreamKey mediaStreamKey)
        {
            this.mediaStreamKey = mediaStreamKey;
            this.colorPalette   = SetColorPalette(this.mediaStreamKey);

            this.ObjectId       = SequenceNumberGenerator.GetNext();
            this.ObjectName     = $"{nameof(RemotingVideoFrameManager)}-{mediaStreamKey}-{this.ObjectId}";
        }

        protected override void Dispose(bool disposing)
        {
            this.softwareBitmap = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns null for VideoFrameType.None. Otherwise it returns the cached or newly sized
        /// placeholder frame and stamps it with the given csrc, so repeated calls at one size hand
        /// back the same instance with its key overwritten.
        /// </summary>
        public VideoFrame BuildVideoFrame(VideoFrameType videoFrameType, Int32 bufferSize, IntPtr buffer, Int32 width, Int32 height, UInt32 csrc)
        {
            if (videoFrameType == VideoFrameType.None) return null;
            VideoFrame videoFrame = GetVideoFrame(width, height);
            videoFrame.Update(new CSRCKey(csrc));
            return videoFrame;
        }

        /// <summary>
        /// Method to return the video frame 
        /// properly created with the right widht and height
        /// given as parameters.
        /// </summary>
        /// <param name="videoFrameType">define the video frame source type</param>
        /// <param name="bufferSize">size of the video frame data</param>
        /// <param name="buffer">video frame data</param>
        /// <param name="width">width of the video frame</param>
        /// <param name="height">height of the video frame</param>
        public VideoFrame BuildVideoFrameForFrameSizeChanged(VideoFrameType videoFrameType, Int32 bufferSize, IntPtr buffer, Int32 width, Int32 height)
        {
            // Uses the same size-keyed cache as BuildVideoFrame, but with no None check and no
            // CSRC update.
            return GetVideoFrame(width, height);
        }

        /// <summary>
        /// Clearing both fields under the lock forces the next GetVideoFrame call to build a new
        /// bitmap and frame, even when the size has not changed.
        /// </summary>
        public void Reset()
        {
            lock (this.streamLocker)
            {
                this.videoFrame     = null;
                this.softwareBitmap = null;
            }
        }

        private static HexColor GetVideoPlaceholderColor()
        {
            // Any exception from parsing the stored string is swallowed and the color falls back
            // to Transparent. The same pattern repeats in the three per-type getters below.
            try
            {
                return new HexColor(Properties.Settings.Default.VideoPlaceholderColor);
            }
            catch
            {
                return HexColor.Transparent;
            }
        }

        private static HexColor GetLocalVideoPlaceholderColor()
        {
            try
            {
                return new HexColor(Properties.Settings.Default.LocalVideoPlaceholderColor);
            }
            catch
            {
                return HexColor.Transparent;
            }
        }

        private static HexColor GetRemoteVideoPlaceholderColor()
        {
            try
            {
                return new HexColor(Properties.Settings.Default.RemoteVideoPlaceholderColor);
            }
            catch
            {
                return HexColor.Transparent;
            }
        }

        private static HexColor GetContentVideoPlaceholderColor()
        {
            try
            {
                return new HexColor(Properties.Settings.Default.ContentVideoPlaceholderColor);
            }
            catch
            {
                return HexColor.Transparent;
            }
        }

        private static HexColor SetColorPalette(MediaStreamKey mediaStreamKey)
        {
            // When the monochromatic flag is set, every stream type gets the single
            // VideoPlaceholderColor and the per-type settings are ignored.
            if (Properties.Settings.Default.UseMonochromaticVideoPlaceholderColor)
            {
                return GetVideoPlaceholderColor();
            }
            else
            {
                HexColor colorPalette;
                switch (mediaStreamKey.StreamType)
                {
                    case MediaStreamType.Local:          colorPalette = GetLocalVideoPlaceholderColor();    break;
                    case MediaStreamType.Remote:         colorPalette = GetRemoteVideoPlaceholderColor();   break;
                    case MediaStreamType.Content:        colorPalette = GetContentVideoPlaceholderColor();  break;
                    // Audio, overlay and unrecognised stream types get a Transparent placeholder.
                    case MediaStreamType.AudioOnly:      colorPalette = HexColor.Transparent;   break;
                    case MediaStreamType.AudioOverlay:   colorPalette = HexColor.Transparent;   break;
                    case MediaStreamType.RemoteOverlay:  colorPalette = HexColor.Transparent;   break;
                    default:                             colorPalette = HexColor.Transparent;   break;
                }
                return colorPalette;
            }
        }

        private SoftwareBitmap GetSoftwareBitmap(Int32 width, Int32 height)
        {
            lock (this.streamLocker)
            {
                // The null-conditional lets a missing bitmap or a missing ColorFrame fall through
                // to a rebuild.
                if (this.softwareBitmap?.ColorFrame != null && 
                    this.softwareBitmap.ColorFrame.Width  == width &&
                    this.softwareBitmap.ColorFrame.Height == height)
                {
                    return this.softwareBitmap;
                }

                // For example, a change from 1280x720 to 640x360 replaces the bitmap here, while a
                // second 640x360 request returns the bitmap built now.
                this.softwareBitmap = new SoftwareBitmap(new SolidColorFrameReference(width, height, colorPalette));
                return this.softwareBitmap;
            }
        }

        private VideoFrame GetVideoFrame(Int32 width, Int32 height)
        {
            lock (this.streamLocker)
            {
                // The cache is keyed only on width and height. A null frame, whether never built
                // or cleared by Reset, also falls through to a rebuild.
                if (this.videoFrame != null &&
                    this.videoFrame.VideoFormat.Width  == width &&
                    this.videoFrame.VideoFormat.Height == height)
                {
                    return this.videoFrame;
                }
                VideoFrameFormat videoFrameFormat = new VideoFrameFormat(width, height);
                // The bitmap lookup runs inside this lock, so the frame and its bitmap are
                // replaced together for the new size.
                this.videoFrame = new VideoFrame(GetSoftwareBitmap(width, height), videoFrameFormat, MediaFacadeConstants.SourceKind);
                return this.videoFrame;
            }
        }
    }
}
