/*
 * Holds one video frame as either a Direct3DSurface or a SoftwareBitmap, with VideoDataType naming
 * which form is present, plus a format, a source kind and a CSRC key. The constructors and Update
 * overloads that take a frame set one form, clear the other and set the matching tag, while Empty
 * resets every member. The pointer-based Update overloads reuse an existing surface or bitmap by
 * updating it in place and also update VideoFormat with the new width and height. CSRC is rebuilt
 * only when the incoming number differs from the current key.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;


namespace SeldaNix.MediaClient.DTOs
{


    #region VideoFrame (Container)

    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoFrame
    {
        #region Properties
        public Direct3DSurface Direct3DSurface { get; private set; }
        public SoftwareBitmap SoftwareBitmap { get; private set; }


        /// <summary>
        /// Empty means no frame data; otherwise it holds the literal "Direct3DSurface" or the
        /// SoftwareBitmap constant, compared case-insensitively by IsSoftwareBitmap and
        /// IsDirect3DSurface.
        /// </summary>
        public string VideoDataType { get; private set; } = string.Empty;

        public VideoFrameFormat VideoFormat { get; private set; } = VideoFrameFormat.MakeEmpty();

        public string SourceKind { get; private set; } = string.Empty;

        public CSRCKey CSRC { get; private set; } = CSRCKey.Invalid;
        #endregion


        #region Constructors
        public VideoFrame()
        {
        }

        /// <summary>
        /// Sets only the source kind; the frame has no data, an empty format and the Invalid CSRC.
        /// </summary>
        public VideoFrame(string sourceKind)
        {
            SourceKind = sourceKind ?? string.Empty;
        }

        public VideoFrame(Direct3DSurface direct3DSurface, VideoFrameFormat videoFormat, string sourceKind)
        {
            Direct3DSurface = direct3DSurface ?? throw new ArgumentNullException("direct3DSurface", "Direct3DSurface argument is required!");
            SoftwareBitmap = null;

            VideoDataType = "Direct3DSurface";


            VideoFormat = videoFormat ?? VideoFrameFormat.MakeEmpty();


            SourceKind = sourceKind ?? string.Empty;
        }

        public VideoFrame(SoftwareBitmap softwareBitmap, VideoFrameFormat videoFormat, string sourceKind)
        {
            SoftwareBitmap = softwareBitmap ?? throw new ArgumentNullException("softwareBitmap", "SoftwareBitmap argument is required!");
            Direct3DSurface = null;

            VideoDataType = SoftwareBitmap.SoftwareBitmapVideoDataType;


            VideoFormat = videoFormat ?? VideoFrameFormat.MakeEmpty();


            SourceKind = sourceKind ?? string.Empty;
        }

        /// <summary>
        /// Format-only frame: both data members are null, so IsEmpty is true.
        /// </summary>
        public VideoFrame(VideoFrameFormat videoFormat, string sourceKind)
        {
            SoftwareBitmap = null;
            Direct3DSurface = null;

            VideoDataType = string.Empty;


            VideoFormat = videoFormat ?? VideoFrameFormat.MakeEmpty();


            SourceKind = sourceKind ?? string.Empty;
        }
        #endregion


        #region Public API

        /// <summary>
        /// Ordinal case-insensitive matching, so "softwarebitmap" also counts.
        /// </summary>
        public static bool IsSoftwareBitmap(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                return false;
            }

            return string.Compare(type, SoftwareBitmap.SoftwareBitmapVideoDataType, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static bool IsDirect3DSurface(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                return false;
            }

            return string.Compare(type, "Direct3DSurface", StringComparison.OrdinalIgnoreCase) == 0;
        }

        public bool HasSoftwareBitmap()
        {
            // Reads the tag, not the SoftwareBitmap property itself.
            return !string.IsNullOrEmpty(VideoDataType) && IsSoftwareBitmap(VideoDataType);
        }

        public bool HasDirect3DSurface()
        {
            return !string.IsNullOrEmpty(VideoDataType) && IsDirect3DSurface(VideoDataType);
        }

        public static VideoFrame MakeEmpty()
        {
            return new VideoFrame();
        }

        public static bool IsEmpty(VideoFrame obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            // Only the two data members decide emptiness; format, source kind and CSRC are
            // ignored.
            return obj.Direct3DSurface == null && obj.SoftwareBitmap == null;
        }

        public bool IsEmpty()
        {
            return IsEmpty(this);
        }

        public void Empty()
        {
            VideoDataType = string.Empty;


            Direct3DSurface = null;
            SoftwareBitmap = null;


            VideoFormat = VideoFrameFormat.MakeEmpty();


            SourceKind = string.Empty;


            CSRC = CSRCKey.Invalid;
        }

        
        /// <summary>
        /// The key is stored as given, including Invalid.
        /// </summary>
        public void Update(CSRCKey newValue)
        {
            CSRC = newValue;
        }

        public void Update(VideoFrameFormat newValue)
        {
            if (newValue == null)
            {
                return;
            }
            VideoFormat = newValue;
        }

        public void Update(IntPtr surface, int width, int height, uint csrc)
        {
            // An existing surface object is reused and updated, and any bitmap is dropped.
            if (Direct3DSurface == null)
            {
                Direct3DSurface = new Direct3DSurface(surface, width, height);
            }
            else
            {
                Direct3DSurface.Update(surface, width, height);
            }

            SoftwareBitmap = null;


            VideoDataType = "Direct3DSurface";


            // VideoFormat is updated in place to the new size.
            VideoFormat.Update(width, height);


            // Leaving the key alone when it already matches avoids building a new one for every
            // frame.
            if (CSRC != csrc)
            {
                CSRC = new CSRCKey(csrc);
            }
        }

        /// <summary>
        /// This overload leaves VideoFormat and CSRC unchanged, unlike the overload that takes a
        /// CSRC.
        /// </summary>
        public void Update(SoftwareBitmap newValue)
        {
            if (newValue == null)
            {
                return;
            }

            SoftwareBitmap = newValue;
            Direct3DSurface = null;

            VideoDataType = SoftwareBitmap.SoftwareBitmapVideoDataType;
        }

        public void Update(SoftwareBitmap newValue, uint csrc)
        {
            if (newValue == null)
            {
                return;
            }

            SoftwareBitmap = newValue;
            Direct3DSurface = null;


            VideoDataType = SoftwareBitmap.SoftwareBitmapVideoDataType;


            if (CSRC != csrc)
            {
                CSRC = new CSRCKey(csrc);
            }
        }

        public void Update(int width, int height, IntPtr buffer, int bufferSize, uint csrc)
        {
            // With no bitmap, one is created around a new unmanaged reference; otherwise
            // SoftwareBitmap.Update adds or refreshes its unmanaged reference and keeps any color
            // or bitmap reference it already holds.
            if (SoftwareBitmap == null)
            {
                UnmanagedFrameReference unmanagedFrame = new UnmanagedFrameReference(width, height, buffer, bufferSize);
                SoftwareBitmap = new SoftwareBitmap(unmanagedFrame);
            }
            else
            {
                SoftwareBitmap.Update(width, height, buffer, bufferSize);
            }

            Direct3DSurface = null;


            VideoDataType = SoftwareBitmap.SoftwareBitmapVideoDataType;


            VideoFormat.Update(width, height);


            if (CSRC != csrc)
            {
                CSRC = new CSRCKey(csrc);
            }
        }
        #endregion
    }
    #endregion

}
