using System;
using SeldaNix.MediaClient.DTOs.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// MediaConstraints contains media information about a specific constraint, such as CPU or network information.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaConstraints : IEquatable<MediaConstraints>,
                                                ICopyable<MediaConstraints>
    {
        /// <summary>
        /// Plain flag with no default set, so it is false unless assigned.
        /// </summary>
        public bool IsSequinCapable { get; set; }

        /// <summary>
        /// The converter reads and writes this enum as an integer in JSON instead of the Newtonsoft
        /// default.
        /// </summary>
        [JsonConverter(typeof(VideoQualityIndexToIntConverter))]
        public VideoQualityIndex MaxVOQualityIndex { get; set; }

        /// <summary>
        /// Initialized so default instances have non-null nested parameters for copying and
        /// hashing.
        /// </summary>
        public CPUParameters CPUParams { get; set; } = new CPUParameters();

        public VideoParameters VideoParameters { get; set; } = new VideoParameters();

        /// <summary>
        /// Constructor.
        /// </summary>
        public MediaConstraints()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cpuParams">The host machine CPU parameters</param>
        /// <param name="isSequinCapable">Indicates whether the host machine is Sequin capable</param>
        /// <param name="maxVOQualityIndex">The max VO quality index the host machine can output</param>
        /// <param name="videoParameters">The video parameters the client supports</param>
        [JsonConstructor]
        public MediaConstraints(CPUParameters cpuParams, bool isSequinCapable, VideoQualityIndex maxVOQualityIndex,
                                VideoParameters videoParameters)
        {
            // Null nested objects from JSON or callers are replaced with empty ones, so both
            // nested properties start out non-null.
            CPUParams = cpuParams ?? new CPUParameters();
            IsSequinCapable = isSequinCapable;
            MaxVOQualityIndex = maxVOQualityIndex;
            VideoParameters = videoParameters ?? new VideoParameters();
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public MediaConstraints(MediaConstraints original)
        {
            // A null original keeps the initializer-created empty nested objects.
            if (original == null) { return; }

            // New nested instances are made so the copy shares no mutable objects with the
            // original; a null nested value becomes an empty instance.
            CPUParams = new CPUParameters(original.CPUParams);
            IsSequinCapable = original.IsSequinCapable;
            MaxVOQualityIndex = original.MaxVOQualityIndex;
            VideoParameters = new VideoParameters(original.VideoParameters);
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public MediaConstraints DeepCopy()
        {
            return new MediaConstraints(this);
        }

        /// <summary>
        /// IEquatable interface.
        /// Compares the constaints instance to the object for equality by value.
        /// </summary>
        /// <param name="other">The other object for comparison</param>
        /// <returns>True if equal</returns>
        public bool Equals(MediaConstraints other)
        {
            if (ReferenceEquals(other, null)) { return (false); }
            if (ReferenceEquals(this, other)) { return (true); }
            // The nested types' overloaded == is used here, which compares by value and treats two
            // nulls as equal.
            if (CPUParams != other.CPUParams) { return false; }
            if (IsSequinCapable != other.IsSequinCapable) { return false; }
            if (MaxVOQualityIndex != other.MaxVOQualityIndex) { return false; }
            // The last comparison's result is returned directly, so every field above must match
            // for true.
            return VideoParameters == other.VideoParameters;
        }

        /// <summary>
        /// Overridden Object.Equals method.
        /// Compares the constaints instance to the object for equality by value.
        /// </summary>
        /// <param name="obj">The object to which to compare</param>
        /// <returns>True if equal</returns>
        public override bool Equals(object obj)
        {
            return (Equals(obj as MediaConstraints));
        }

        /// <summary>
        /// Overridden Object.GetHashCode method.
        /// Returns a hashcode for the object using bit-wise XOR on property hash codes.
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash chains fields in the same set Equals compares, multiplying by 397 and
                // XOR-ing; unchecked lets the multiply wrap instead of throwing.
                var hashCode = (CPUParams != null) ? CPUParams.GetHashCode() : 0;

                hashCode = (hashCode * 397) ^ (IsSequinCapable.GetHashCode());
                // The enum's integer value is mixed in, so the hash depends on the numeric enum
                // values.
                hashCode = (hashCode * 397) ^ ((int)MaxVOQualityIndex);
                hashCode = (hashCode * 397) ^ (VideoParameters != null ? VideoParameters.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(MediaConstraints left, MediaConstraints right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        public static bool operator !=(MediaConstraints left, MediaConstraints right)
        {
            return (!(left == right));
        }

        public override string ToString()
        {
            // The nested CPU and video parameters are left out of the text, so two unequal
            // instances can print alike.
            return $"{nameof(IsSequinCapable)} = [{IsSequinCapable}], {nameof(MaxVOQualityIndex)} = [{MaxVOQualityIndex}]";
        }
    }
}
