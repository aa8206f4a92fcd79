using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Provides a comparer for use in ordering video stream parameter instances.
    /// </summary>
    public class VideoStreamParametersComparer : System.Collections.Generic.IComparer<VideoStreamParameters>
    {
        /// <summary>
        /// Null arguments throw instead of sorting first, so no collection using this comparer can
        /// hold null.
        /// </summary>
        public int Compare(VideoStreamParameters x, VideoStreamParameters y)
        {
            if (x == null)
                throw new ArgumentNullException("x", "x argument is required!");

            if (y == null)
                throw new ArgumentNullException("y", "y argument is required!");

            // Sort by stream id
            return x.StreamId.CompareTo(y.StreamId);
        }
    }
}
