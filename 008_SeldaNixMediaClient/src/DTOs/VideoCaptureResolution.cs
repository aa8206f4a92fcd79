/*
 * Holds one capture mode (width, height, frame rate) as a mutable object with value equality, deep
 * copy and a compact text form. Json.NET reads and writes it with camelCase property names, and
 * the copy constructor backs DeepCopy. Equals, GetHashCode and the operators all compare the same
 * three values, so equal objects hash alike.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Describes set of characteristics for video capture device.
    /// </summary>
    [System.Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoCaptureResolution : System.IEquatable<VideoCaptureResolution>, ICopyable<VideoCaptureResolution>
    {
        /// <summary>
        /// Capture device resolution width in pixels.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Capture device resolution height in pixels.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Capture device frame rate in frames per second.
        /// </summary>
        public int FrameRate { get; set; }

        public VideoCaptureResolution()
        {
        }

        /// <summary>
        /// When deserializing, Json.NET calls this constructor and matches its parameters to JSON
        /// properties by name.
        /// </summary>
        [JsonConstructor]
        public VideoCaptureResolution(int width, int height, int frameRate)
        {
            Width = width;
            Height = height;
            FrameRate = frameRate;
        }

        public VideoCaptureResolution(VideoCaptureResolution original)
        {
            // A null original leaves all three values at zero, so the copy reports IsEmpty as
            // true.
            if (original == null)
            {
                return;
            }

            Width = original.Width;
            Height = original.Height;
            FrameRate = original.FrameRate;
        }

        /// <summary>
        /// Returns true if the capture resolution should be considered not configured
        /// </summary>
        public bool IsEmpty()
        {
            // All three must be zero, so 640x0@0 still counts as configured.
            return Width == 0 &&
                   Height == 0 &&
                   FrameRate == 0;
        }

        public VideoCaptureResolution DeepCopy()
        {
            return new VideoCaptureResolution(this);
        }

        public bool Equals(VideoCaptureResolution other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other.Width == Width &&
                   other.Height == Height &&
                   other.FrameRate == FrameRate;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VideoCaptureResolution);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Width and Height are multiplied by 397 before mixing, but FrameRate is XORed in
                // directly: for 1x2@3, 397 ^ 2 = 399, then 399 ^ 3 = 396.
                var hashCode = Width;
                hashCode = (hashCode * 397) ^ Height;
                hashCode = hashCode ^ FrameRate;
                return hashCode;
            }
        }

        public static bool operator ==(VideoCaptureResolution left, VideoCaptureResolution right)
        {
            if (ReferenceEquals(left, right))
                return true;

            // Two nulls return true through ReferenceEquals; if only left is null, left?.Equals
            // yields null, which is not true.
            return left?.Equals(right) == true;
        }

        public static bool operator !=(VideoCaptureResolution left, VideoCaptureResolution right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            // A 1280 by 720 mode at 30 frames per second prints as 1280x720@30.
            return $"{Width}x{Height}@{FrameRate}";
        }
    }
}
