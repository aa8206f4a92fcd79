/*
 * Base for tracking values that compare by content: subclasses supply the typed Equals and
 * GetHashCode, and this class routes object Equals and the == and != operators to that typed
 * Equals, so a null or non-TrackingData object is unequal.
 */
using System;
namespace SeldaNix.WindowTracking.WindowTracking
{
    public abstract class TrackingData : IEquatable<TrackingData>
    {
        public abstract bool Equals(TrackingData other);
        public abstract override int GetHashCode();

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else
            {
                TrackingData other = obj as TrackingData;
                return (other != null) ? Equals(other) : false;
            }
        }
        public static bool operator ==(TrackingData left, TrackingData right)
        {
            // The cast to object tests for null without calling this operator again, which would
            // recurse; two nulls count as equal.
            if ((object)left == null)
            {
                return (object)right == null;
            }
            else
            {
                return left.Equals(right);
            }
        }
        public static bool operator !=(TrackingData left, TrackingData right)
        {
            return !(left == right);
        }
    }
}
