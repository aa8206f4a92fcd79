using System;
using SeldaNix.MediaClient.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// This frame record has no equality or DeepCopy members, so comparing instances with == or
    /// Equals compares references.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoFrameData
    {
        public long Timestamp { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string Source { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to CSRCKey.Invalid so an unset contributing source is not mistaken for a real
        /// one.
        /// </summary>
        public CSRCKey ContributingSource { get; set; } = CSRCKey.Invalid;
        /// <summary>
        /// The attribute marks the base64 contents as sensitive, tagged "[base64]".
        /// </summary>
        [SensitiveData("[base64]")]
        public string Contents { get; set; } = string.Empty;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public VideoFrameData()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="timestamp">The timestamp</param>
        /// <param name="width">The width</param>
        /// <param name="height">The height</param>
        /// <param name="source">The video source name</param>
        /// <param name="contributingSource">The video contributing source</param>
        /// <param name="contents">The video contents</param>
        [JsonConstructor]
        public VideoFrameData(long timestamp, int width, int height, string source, CSRCKey contributingSource, string contents)
        {
            Timestamp = timestamp;
            Width = width;
            Height = height;
            // Unlike the defaults, the constructor stores null source or contents as given.
            Source = source;
            ContributingSource = contributingSource;
            Contents = contents;
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public VideoFrameData(VideoFrameData original)
        {
            if (original == null) { return; }

            Timestamp = original.Timestamp;
            Width = original.Width;
            Height = original.Height;
            Source = original.Source;
            ContributingSource = original.ContributingSource;
            // Contents is copied by reference; because strings are immutable, the copy stays
            // independent.
            Contents = original.Contents;
        }
    }
}
