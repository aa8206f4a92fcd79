using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// VideoParameters contains Video input and output parameters
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoParameters : IEquatable<VideoParameters>,
                                                    ICopyable<VideoParameters>
    {
        /// <summary>
        /// Gets and sets the frame rate for content video.
        /// if set to 0, frame rate will not be overridden by the client.
        /// </summary>
        public int OverrideContentFps { get; set; }

        /// <summary>
        /// Both frame parameter objects start non-null so hashing and copying need no setup.
        /// </summary>
        public VideoFrameParameters VIParams { get; set; } = new VideoFrameParameters();

        public VideoFrameParameters VOParams { get; set; } = new VideoFrameParameters();

        /// <summary>
        /// VideoParameters constructor.
        /// </summary>
        public VideoParameters()
        {
        }

        /// <summary>
        /// VideoParameters constructor.
        /// </summary>
        [JsonConstructor]
        public VideoParameters(VideoFrameParameters viParams, VideoFrameParameters voParams, int overrideContentFps)
        {
            // Null input or output parameters from JSON become empty (all zero) instances.
            VIParams = viParams ?? new VideoFrameParameters();
            VOParams = voParams ?? new VideoFrameParameters();
            // A value of 0 means the client leaves the content frame rate unchanged.
            OverrideContentFps = overrideContentFps;
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public VideoParameters(VideoParameters original)
        {
            // A null original keeps the empty frame parameters and an OverrideContentFps of 0.
            if (original == null) { return; }

            // Fresh instances are made so the copy shares no mutable frame parameters; null
            // sources become empty instances.
            VIParams = new VideoFrameParameters(original.VIParams);
            VOParams = new VideoFrameParameters(original.VOParams);
            OverrideContentFps = original.OverrideContentFps;
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public VideoParameters DeepCopy()
        {
            return new VideoParameters(this);
        }

        /// <summary>
        /// IEquatable interface
        /// Compares two VideoParameter instances for equality by value
        /// </summary>
        /// <param name="other">The other object for comparison</param>
        /// <returns>True if equal</returns>
        public bool Equals(VideoParameters other)
        {
            if (ReferenceEquals(other, null)) { return (false); }

            if (ReferenceEquals(this, other)) { return (true); }

            // The overloaded == compares frame parameters by value and treats two nulls as equal.
            return other.VIParams == VIParams &&
                   other.VOParams == VOParams &&
                   other.OverrideContentFps == OverrideContentFps;
        }

        /// <summary>
        /// Overrides Object.Equals()
        /// Compares two VideoParameter instances for equality by value
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return (Equals(obj as VideoParameters));
        }

        /// <summary>
        /// Overrides Object.GetHashCode()
        /// Returns a hashcode for the current state using bitwise XOR.
        /// </summary>
        /// <returns>
        /// The hash code for the instance state
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The nested values are hashed in the same order Equals compares them; unchecked
                // lets 397 multiplications wrap.
                int hashCode = (VIParams != null) ? VIParams.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (VOParams != null ? VOParams.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ OverrideContentFps;
                return hashCode;
            }
        }

        public static bool operator ==(VideoParameters left, VideoParameters right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            // A null left with a non-null right is false rather than a null dereference.
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        public static bool operator !=(VideoParameters left, VideoParameters right)
        {
            return (!(left == right));
        }

        /// <summary>
        /// Returns a string representation of the instance's state.
        /// </summary>
        /// <returns>The string representation</returns>
        public override string ToString()
        {
            return $"{nameof(VIParams)} = {VIParams}, {nameof(VOParams)} = {VOParams}, {nameof(OverrideContentFps)} = {OverrideContentFps}";
        }
    }
}
