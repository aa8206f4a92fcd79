using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{

    /// <summary>
    /// Contains the desired constriants for video layout. This class may be used for MCU media engine
    /// to provide "hints" to Client software regarding preferred constraints they they will honor or not.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoStreamLayoutConstraints :
        ICopyable<VideoStreamLayoutConstraints>, IEquatable<VideoStreamLayoutConstraints>
    {
        /// <summary>
        /// Gets or sets the video streams corresponding to this layout
        /// </summary>
        public VideoStreamParametersCollection Streams
        {
            // Returns the live collection, so changes made through it affect this instance's
            // equality and hash.
            get { return streams; }
            // The setter replaces null with an empty collection, so Streams is never null.
            set { streams = value ?? new VideoStreamParametersCollection(); }
        }

        /// <summary>
        /// Gets or sets the constraints specifying how and at what quality and resolution each video stream in layout
        /// should be composited in the video output stream of the Client
        /// </summary>
        public VideoStreamOccupancyCollection Constraints
        {
            get { return constraints; }
            // The same null-to-empty rule applies here, so Constraints is never null either.
            set { constraints = value ?? new VideoStreamOccupancyCollection(); }
        }

        /// <summary>
        /// Initializers give default and copy-from-null instances empty collections.
        /// </summary>
        private VideoStreamParametersCollection streams = new VideoStreamParametersCollection();
        private VideoStreamOccupancyCollection constraints = new VideoStreamOccupancyCollection();

        /// <summary>
        /// Constructor.
        /// </summary>
        public VideoStreamLayoutConstraints()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="streams">The video streams in layout</param>
        /// <param name="constraints">The video streams constraints</param>
        [JsonConstructor]
        public VideoStreamLayoutConstraints(VideoStreamParametersCollection streams,
            VideoStreamOccupancyCollection constraints)
        {
            // The ?? duplicates the setter's own null handling; either one keeps a null from JSON
            // as empty.
            Streams = streams ?? new VideoStreamParametersCollection();
            Constraints = constraints ?? new VideoStreamOccupancyCollection();
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public VideoStreamLayoutConstraints(VideoStreamLayoutConstraints original)
        {
            if (original == null) { return; }

            // New collection instances are built, so the copy does not share collection references
            // with the original.
            Streams = new VideoStreamParametersCollection(original.Streams);
            Constraints = new VideoStreamOccupancyCollection(original.Constraints);
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public VideoStreamLayoutConstraints DeepCopy()
        {
            return new VideoStreamLayoutConstraints(this);
        }

        /// <summary>
        /// Overridden Object.Equals().
        /// Compares the passed object with the instance state for equality.
        /// </summary>
        /// <param name="obj">The object for comparison</param>
        /// <returns>True if equal</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) { return (true); }

            var other = obj as VideoStreamLayoutConstraints;
            // A null or differently typed obj yields false through the "as" null check.
            return (!ReferenceEquals(other, null) && Equals(other));
        }

        /// <summary>
        /// IEquatable interface.
        /// Compares to the passed object with the instance state for equality.
        /// </summary>
        /// <param name="other">The object for comparison</param>
        /// <returns>True if equal</returns>
        public bool Equals(VideoStreamLayoutConstraints other)
        {
            if (ReferenceEquals(other, null)) { return (false); }
            if (ReferenceEquals(this, other)) { return (true); }

            // Both collections are non-null by the setter rule, so calling Equals on them directly
            // cannot throw.
            if (!Streams.Equals(other.Streams)) { return false; }
            return Constraints.Equals(other.Constraints);
        }

        /// <summary>
        /// Overridden Object.GetHashCode().
        /// Gets a hashcode for the instance resulting from using bitwise XOR on internal state.
        /// </summary>
        /// <returns>The hashcode</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The nonzero seed 30011 starts the chain; each collection hash is then mixed in
                // with ×397 and XOR, wrapping on overflow.
                var hashCode = 30011;
                hashCode = (hashCode * 397) ^ (Streams != null ? Streams.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Constraints != null ? Constraints.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Determines whether the specified objects are equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(VideoStreamLayoutConstraints left, VideoStreamLayoutConstraints right)
        {
            if (ReferenceEquals(left, right)) { return true; }

            // Two nulls were caught above; a null left with a non-null right is false.
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        /// <summary>
        /// Determines whether the specified objects are not equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(VideoStreamLayoutConstraints left, VideoStreamLayoutConstraints right)
        {
            return (!(left == right));
        }
    }
}
