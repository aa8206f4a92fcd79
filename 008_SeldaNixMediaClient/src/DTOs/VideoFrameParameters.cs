using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// VideoFrameParameters contains Video capture or output parameters
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoFrameParameters : IEquatable<VideoFrameParameters>,
                                        ICopyable<VideoFrameParameters>
    {
        /// <summary>
        /// No range checks; zero in all three fields means "empty", as reported by IsEmpty.
        /// </summary>
        public int Width { get; set; }

        public int Height { get; set; }

        public int FrameRate { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public VideoFrameParameters()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="width">The width</param>
        /// <param name="height">The height</param>
        /// <param name="frameRate">The frame rate</param>
        [JsonConstructor]
        public VideoFrameParameters(int width, int height, int frameRate)
        {
            // Values are stored unchecked, so zero or negative sizes are accepted.
            Width = width;
            Height = height;
            FrameRate = frameRate;
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public VideoFrameParameters(VideoFrameParameters original)
        {
            if (original == null) { return; }

            Width = original.Width;
            Height = original.Height;
            FrameRate = original.FrameRate;
        }

        /// <summary>
        /// Determines if all of the video frame's parameters are zero-valued.
        /// </summary>
        /// <returns>False if any parameter is non-zero; otherwise true</returns>
        public bool IsEmpty()
        {
            // All three must be zero; for example, 0x0@30 is not empty.
            return (Width == 0
                    && Height == 0
                    && FrameRate == 0);
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public VideoFrameParameters DeepCopy()
        {
            return new VideoFrameParameters(this);
        }

        /// <summary>
        /// IEquatable interface.
        /// Compare two VideoFrameParameters instances for equality by value
        /// </summary>
        /// <param name="other">The other object for comparison</param>
        /// <returns>True if equal</returns>
        public bool Equals(VideoFrameParameters other)
        {
            if (ReferenceEquals(other, null)) { return (false); }
            if (ReferenceEquals(this, other)) { return (true); }

            // All three fields must match; order matters, so 640x480 and 480x640 are unequal.
            return other.Width == Width &&
                   other.Height == Height &&
                   other.FrameRate == FrameRate;
        }

        /// <summary>
        /// Overriden Object.Equals().
        /// Compare two VideoFrameParameters instances for equality by value
        /// </summary>
        /// <param name="obj">The other object for comparison</param>
        /// <returns>True if equal</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as VideoFrameParameters);
        }

        /// <summary>
        /// Get the hash code for the current instance state.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Only Width is multiplied by 397, for example 640x480@30 gives 254080 ^ 480 ^ 30.
                return (Width * 397) ^ Height ^ FrameRate;
            }
        }

        /// <summary>
        /// Determines whether the specified objects are equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(VideoFrameParameters left, VideoFrameParameters right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        /// <summary>
        /// Determines whether the specified objects are not equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(VideoFrameParameters left, VideoFrameParameters right)
        {
            return (!(left == right));
        }

        /// <summary>
        /// Returns a string representation of the instance's state.
        /// </summary>
        /// <returns>The string representation</returns>
        public override string ToString()
        {
            // Formats as width x height @ frame rate, for example "1280x720@30".
            return $"{Width}x{Height}@{FrameRate}";
        }
    }
}
