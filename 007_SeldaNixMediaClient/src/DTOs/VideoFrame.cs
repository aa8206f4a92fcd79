/*
 * Represents one video frame whose pixel data is either a Direct3DSurface or a SoftwareBitmap,
 * never both, with VideoDataType naming which one is present, plus its size, source kind and CSRC
 * key. The constructors and Update methods keep the two payload properties and VideoDataType in
 * step, clearing one payload whenever the other is set. Empty resets every field to the state of a
 * new instance. IsEmpty looks only at the payloads, not at the format or source kind.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    [SuppressMessage(@"ReSharper", @"CppRedundantQualifier")]
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class VideoFrame
    {
        public Direct3DSurface Direct3DSurface { get; private set; }
        public SoftwareBitmap SoftwareBitmap { get; private set; }

        // Data type would be "Direct3DSurface", "SoftwareBitmap", or empty
        public string VideoDataType { get; private set; } = String.Empty;

        // Width and height
        public VideoFrameFormat VideoFormat { get; private set; } = VideoFrameFormat.MakeEmpty();

        // Kind of video source.
        public string SourceKind { get; private set; } = String.Empty;

        /// <summary>
        /// Starts as CSRCKey.Invalid and returns to it on Empty.
        /// </summary>
        public CSRCKey CSRC { get; private set; } = CSRCKey.Invalid;

        public VideoFrame()
        {
        }

        public VideoFrame(string sourceKind)
        {
            SourceKind = sourceKind ?? String.Empty;
        }

        public VideoFrame(Direct3DSurface direct3DSurface, VideoFrameFormat videoFormat, string sourceKind)
        {
            if (direct3DSurface == null) throw new ArgumentNullException(nameof(direct3DSurface), @"Direct3DSurface argument is required!");

            Direct3DSurface = direct3DSurface;
            SoftwareBitmap = null;
            VideoDataType = nameof(Direct3DSurface);

            VideoFormat = videoFormat ?? VideoFrameFormat.MakeEmpty();
            SourceKind = sourceKind ?? String.Empty;
        }

        public VideoFrame(SoftwareBitmap softwareBitmap, VideoFrameFormat videoFormat, string sourceKind)
        {
            if (softwareBitmap == null) throw new ArgumentNullException(nameof(softwareBitmap), @"SoftwareBitmap argument is required!");

            SoftwareBitmap = softwareBitmap;
            Direct3DSurface = null;
            VideoDataType = nameof(SoftwareBitmap);

            VideoFormat = videoFormat ?? VideoFrameFormat.MakeEmpty();
            SourceKind = sourceKind ?? String.Empty;
        }

        /// <summary>
        /// Builds a frame with a format but no payload, so IsEmpty is true and both Has checks are
        /// false.
        /// </summary>
        public VideoFrame(VideoFrameFormat videoFormat, string sourceKind)
        {
            SoftwareBitmap = null;
            Direct3DSurface = null;
            VideoDataType = String.Empty;

            VideoFormat = videoFormat ?? VideoFrameFormat.MakeEmpty();
            SourceKind = sourceKind ?? String.Empty;
        }


        /// <summary>
        /// Matches the payload names case-insensitively, so "softwarebitmap" also counts; null or
        /// empty gives false.
        /// </summary>
        public static bool IsSoftwareBitmap(string type)
        {
            if (String.IsNullOrEmpty(type)) return false;
            return String.Compare(type, @"SoftwareBitmap", StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static bool IsDirect3DSurface(string type)
        {
            if (String.IsNullOrEmpty(type)) return false;
            return String.Compare(type, @"Direct3DSurface", StringComparison.OrdinalIgnoreCase) == 0;
        }

        public bool HasSoftwareBitmap()
        {
            return !String.IsNullOrEmpty(VideoDataType) && IsSoftwareBitmap(VideoDataType);
        }

        public bool HasDirect3DSurface()
        {
            return !String.IsNullOrEmpty(VideoDataType) && IsDirect3DSurface(VideoDataType);
        }


        public static VideoFrame MakeEmpty()
        {
            return new VideoFrame();
        }

        public static bool IsEmpty(VideoFrame obj)
        {
            // Unlike VideoFrameFormat.IsEmpty, a null argument throws here instead of counting as
            // empty.
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            return obj.Direct3DSurface == null && obj.SoftwareBitmap == null;
        }

        public bool IsEmpty()
        {
            return IsEmpty(this);
        }

        public void Empty()
        {
            VideoDataType = String.Empty;

            Direct3DSurface = null;
            SoftwareBitmap = null;
            VideoFormat = VideoFrameFormat.MakeEmpty();
            SourceKind = String.Empty;
            CSRC = CSRCKey.Invalid;
        }

        public void Update(CSRCKey newValue)
        {
            CSRC = newValue;
        }

        /// <summary>
        /// Stores the given instance itself, not a copy; null is ignored.
        /// </summary>
        public void Update(VideoFrameFormat newValue)
        {
            if (newValue == null) return;
            VideoFormat = newValue;
        }

        /// <summary>
        /// Reuses the existing Direct3DSurface object when there is one, updating it in place, and
        /// drops any bitmap.
        /// </summary>
        public void Update(IntPtr surface, int width, int height, uint csrc)
        {
            if (Direct3DSurface == null) Direct3DSurface = new Direct3DSurface(surface, width, height);
            else Direct3DSurface.Update(surface, width, height);

            SoftwareBitmap = null;
            VideoDataType = nameof(Direct3DSurface);

            // Resizes the current format object in place rather than replacing it, so any other
            // holder of that same VideoFrameFormat instance sees the new size too.
            VideoFormat.Update(width, height);

            // A new key is built only when the comparison reports a change, so an unchanged CSRC
            // keeps its existing key object.
            if (CSRC != csrc)
            {
                CSRC = new CSRCKey(csrc);
            }
        }

        /// <summary>
        /// A null bitmap is ignored. The format is left as it was, so callers must update it
        /// separately if the size changed.
        /// </summary>
        public void Update(SoftwareBitmap newValue)
        {
            if (newValue == null) return;
            SoftwareBitmap = newValue;
            Direct3DSurface = null;
            VideoDataType = nameof(SoftwareBitmap);
        }
    }

}
