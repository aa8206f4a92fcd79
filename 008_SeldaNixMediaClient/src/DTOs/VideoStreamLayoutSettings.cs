using System;
using SeldaNix.MediaClient.DTOs.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Provides a container used to encapsulate video stream layout settings,
    /// such as the stream parameters and occupancy groups.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoStreamLayoutSettings :
        ICopyable<VideoStreamLayoutSettings>, 
        IEquatable<VideoStreamLayoutSettings>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the layout.
        /// </summary>
        /// <remarks>Name is an optional piece of string metadata that an MCU
        /// can specify for its own identification purposes.  Since the endpoint/requestor 
        /// does not interpret this value, any length desired may be used.</remarks>
        public string Name
        {
            // The setters below coerce null to an empty value, so Name, Tag, Streams and
            // OccupancyGroups never read back as null.
            get { return name; }
            set { name = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the tag associated with the layout.
        /// </summary>
        public string Tag
        {
            get { return tag; }
            set { tag = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the video quality index for the layout.
        /// </summary>
        [JsonConverter(typeof(VideoQualityIndexToIntConverter))]
        public VideoQualityIndex VideoQualityIndex {
            // Serialized through VideoQualityIndexToIntConverter, so the JSON holds a number
            // rather than the member name.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the collection of video stream parameters.
        /// </summary>
        public VideoStreamParametersCollection Streams
        {
            get { return streams; }
            set { streams = value ?? new VideoStreamParametersCollection(); }
        }

        /// <summary>
        /// Gets or sets the collection of video stream occupancy groups.
        /// </summary>
        public VideoStreamOccupancyGroupCollection OccupancyGroups
        {
            get { return occupancyGroups; }
            set { occupancyGroups = value ?? new VideoStreamOccupancyGroupCollection(); }
        }

        #endregion

        #region Fields

        private string name = string.Empty;
        private string tag = string.Empty;
        private VideoStreamParametersCollection streams = 
            new VideoStreamParametersCollection();
        private VideoStreamOccupancyGroupCollection occupancyGroups =
            new VideoStreamOccupancyGroupCollection();

        #endregion

        #region Constructor

        public VideoStreamLayoutSettings()
        {
        }

        public VideoStreamLayoutSettings(string name)
            : this(name, null, null)
        {
            
        }

        public VideoStreamLayoutSettings(
            string name,
            VideoStreamParametersCollection streams,
            VideoStreamOccupancyGroupCollection occupancyGroups)
        {
            // Tag and VideoQualityIndex keep their defaults through this constructor.
            Name = name;
            Streams = streams ?? new VideoStreamParametersCollection();
            OccupancyGroups = occupancyGroups ?? new VideoStreamOccupancyGroupCollection();
        }

        /// <summary>
        /// Newtonsoft binds JSON properties to these parameters by name, so renaming a parameter
        /// breaks deserialization of that field.
        /// </summary>
        [JsonConstructor]
        public VideoStreamLayoutSettings(
            string name,
            string tag,
            VideoQualityIndex videoQualityIndex,
            VideoStreamParametersCollection streams,
            VideoStreamOccupancyGroupCollection occupancyGroups)
        {
            Name = name ?? string.Empty;
            Tag = tag ?? string.Empty;
            VideoQualityIndex = videoQualityIndex;
            Streams = streams ?? new VideoStreamParametersCollection();
            OccupancyGroups = occupancyGroups ?? new VideoStreamOccupancyGroupCollection();
        }


        public VideoStreamLayoutSettings(VideoStreamLayoutSettings original)
        {
            // A null original gives the same result as the parameterless constructor instead of
            // throwing.
            if (ReferenceEquals(original, null))
                return;

            Name = original.Name ?? string.Empty;
            Tag = original.Tag ?? string.Empty;
            VideoQualityIndex = original.VideoQualityIndex;
            // Both collections are rebuilt through their copy constructors, so editing the copy's
            // collections never changes the original's.
            Streams = new VideoStreamParametersCollection(original.Streams);
            OccupancyGroups = new VideoStreamOccupancyGroupCollection(original.OccupancyGroups);
        }

        #endregion

        #region Methods

        public VideoStreamLayoutSettings DeepCopy()
        {
            return new VideoStreamLayoutSettings(this);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as VideoStreamLayoutSettings;
            return (!ReferenceEquals(other, null) && Equals(other));
        }

        public bool Equals(VideoStreamLayoutSettings other)
        {
            if (ReferenceEquals(other, null))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Name and Tag match without regard to case, and GetHashCode hashes them the same
            // way. Changing either comparison changes how these objects behave as
            // dictionary keys.
            if (string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase) != 0)
                return false;

            if (string.Compare(Tag, other.Tag, StringComparison.OrdinalIgnoreCase) != 0)
                return false;

            if (VideoQualityIndex != other.VideoQualityIndex)
                return false;

            // apply strict ordering requirement for streams
            if (!Streams.Equals(other.Streams))
                return false;

            // apply strict ordering requirement for occupancy groups
            return OccupancyGroups.Equals(other.OccupancyGroups);
        }

        public override int GetHashCode()
        {
            // The multiply-and-XOR runs on unchecked int by default, so large hashes wrap instead
            // of throwing.
            var hash = name != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(name) : 0;
            hash = (hash * 397) ^ (tag != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(tag) : 0);
            hash = (hash * 397) ^ (streams != null ? streams.GetHashCode() : 0);
            hash = (hash * 397) ^ (occupancyGroups != null ? occupancyGroups.GetHashCode() : 0);
            hash = (hash * 397) ^ (int)VideoQualityIndex;

            return hash;
        }

        public static bool operator ==(VideoStreamLayoutSettings left, VideoStreamLayoutSettings right)
        {
            // Also true when both sides are null.
            if (ReferenceEquals(left, right))
                return true;

            return (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(VideoStreamLayoutSettings left, VideoStreamLayoutSettings right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            try
            {
                // Any serialization failure is swallowed so ToString never throws. The type name
                // is returned instead.
                return JsonConvert.SerializeObject(this);
            }
            catch
            {
            }

            return base.ToString();
        }

        #endregion
    }
}
