/*
 * Wraps a native video buffer pointer in a value type whose equality and hash depend only on the
 * pointer. Each constructed instance also gets an ObjectId from an atomically incremented static
 * counter, which tells instances apart in ToString. A zero pointer marks the empty buffer.
 */
using System;
using System.Threading;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// This member is not intended to be called outside of this namespace, and will be
    /// changing soon.
    /// </summary>
    /// <remarks>Video Buffer.
    /// </remarks>
    public struct VideoBuffer : IEquatable<VideoBuffer>
    {
        /// <summary>
        /// A default(VideoBuffer) is also empty but has ObjectId 0, whereas this instance receives
        /// a counter value.
        /// </summary>
        public static readonly VideoBuffer Empty = new VideoBuffer(IntPtr.Zero);

        public static bool IsEmpty(VideoBuffer obj)
        {
            return obj.Value == IntPtr.Zero;
        }

        public bool IsEmpty()
        {
            return IsEmpty(this);
        }

        public VideoBuffer(IntPtr value)
            : this()
        {
            ObjectId = GenerateObjectId();
            Value = value;
        }

        public int ObjectId { get; }

        public IntPtr Value { get; }

        public static bool operator ==(VideoBuffer left, VideoBuffer right)
        {
            return left.Equals(right);
        }

        public static bool operator ==(VideoBuffer left, IntPtr right)
        {
            // ReSharper disable once SuspiciousTypeConversion.Global
            return left.Value.Equals(right);
        }

        public static bool operator ==(IntPtr left, VideoBuffer right)
        {
            // ReSharper disable once SuspiciousTypeConversion.Global
            return right.Value.Equals(left);
        }

        public static bool operator !=(VideoBuffer left, VideoBuffer right)
        {
            return !(left == right);
        }

        public static bool operator !=(VideoBuffer left, IntPtr right)
        {
            return !(left == right);
        }

        public static bool operator !=(IntPtr left, VideoBuffer right)
        {
            return !(left == right);
        }

        /// <summary>
        /// ObjectId is ignored, so two buffers made separately for the same pointer are equal.
        /// </summary>
        public bool Equals(VideoBuffer other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (obj.GetType() != GetType()) return false;
            var other = (VideoBuffer) obj;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // A zero pointer always hashes to 0.
            return (Value != IntPtr.Zero) ? Value.GetHashCode() : 0;
        }

        public override string ToString()
        {
            // Prints the hash as eight hex digits followed by the instance id; for example, an
            // empty buffer with id 3 gives 00000000-3.
            return String.Format(@"{0:X8}-{1}", GetHashCode(), ObjectId);
        }

        private static int GenerateObjectId()
        {
            // Interlocked keeps ids distinct across threads; the first id handed out is 1.
            return Interlocked.Increment(ref nextObjectId);
        }

        private static int nextObjectId;
    }
}
