using System;
using System.ComponentModel;

namespace SeldaNix.AppUI.DTOs.Widget
{
    /// <summary>
    /// A translation data object used to serialize and deserialize messages to and from Cloud API to SeldaNix App.
    /// </summary>
    [Serializable]
    public sealed class WindowSize :
        IComparable,
        IEquatable<WindowSize>, IEquatable<System.Windows.Size>
    {
        [Newtonsoft.Json.JsonProperty("width")]
        [DefaultValue(0)]
        public int Width { get; set; }

        [Newtonsoft.Json.JsonProperty("height")]
        [DefaultValue(0)]
        public int Height { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowSize"/> class.
        /// </summary>
        public WindowSize()
        {
        }

        public WindowSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowSize"/> class.
        /// </summary>
        /// <param name="source">Source.</param>
        public WindowSize(WindowSize source)
        {
            // A null source leaves a 0x0 size, the same as Empty().
            if (source == null)
            {
                return;
            }
            this.Width = source.Width;
            this.Height = source.Height;
        }

        /// <summary>
        /// Whether this instance and a instance specified by the 'other' parameter have the same value.
        /// </summary>
        /// <returns><c>true</c>, if this and the other instance are the same, <c>false</c> otherwise.</returns>
        /// <param name="other">Instance to compare with this instance.</param>
        public Boolean Equals(WindowSize other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other.GetType() == this.GetType() && this.IsEqual(other);
        }

        public Boolean Equals(System.Windows.Size other)
        {
            // Width and Height are widened to double here. The 0.1 tolerance lets a framework size
            // carrying a tiny fraction still match.
            return Math.Abs(this.Width - other.Width) < 0.1 && Math.Abs(this.Height - other.Height) < 0.1;
        }

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                // A null argument sorts below every instance, so left > null is true and left <
                // null is false.
                return 1;
            }

            if (obj is WindowSize other)
            {
                if (this.Width == other.Width && this.Height == other.Height)
                {
                    return 0;
                }
                else if (this.Width < other.Width || this.Height < other.Height)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            else if (obj is System.Windows.Size dotnetSize)
            {
                // A framework size matches when each dimension is within 0.1 of the integer one,
                // so 100.05 matches 100 but 100.5 does not.
                if (Math.Abs(this.Width - dotnetSize.Width) < 0.1 && Math.Abs(this.Height - dotnetSize.Height) < 0.1)
                {
                    return 0;
                }
                else if (this.Width < dotnetSize.Width || this.Height < dotnetSize.Height)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            // Any argument that is neither a WindowSize nor a System.Windows.Size ends here.
            throw new System.ArgumentException("Object type is comparable");
        }

        public static bool operator ==(WindowSize left, WindowSize right)
        {
            // This also covers both sides being null, which counts as equal.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // Only left can be null here. A null right is handled by Equals returning false.
            if (left is null)
            {
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(WindowSize left, WindowSize right)
        {
            return !(left == right);
        }

        public static bool operator <(WindowSize left, WindowSize right)
        {
            if (ReferenceEquals(left, right))
            {
                return false;
            }

            // A null left is neither less than nor greater than anything.
            if (left is null)
            {
                return false;
            }

            return left.CompareTo(right) < 0;
        }

        public static bool operator >(WindowSize left, WindowSize right)
        {
            if (ReferenceEquals(left, right))
            {
                return false;
            }

            if (left is null)
            {
                return false;
            }

            return left.CompareTo(right) > 0;
        }
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns><c>true</c> if the specified object is equal to the current object;
        /// otherwise, <c>false</c>.</returns>
        /// <param name="obj">The object to compare with the current object.</param>
        public override Boolean Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The type check guards the cast. A boxed System.Windows.Size gives false here,
            // although Equals(Size) and CompareTo can match it.
            return obj.GetType() == this.GetType() &&
                this.IsEqual((WindowSize)obj);
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="T:SeldaNix.AppUI.DTOs.Widget.WindowSize"/> object.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // The multiply by 397 may overflow, and unchecked lets it wrap. The hash uses the same
            // two fields as IsEqual, so equal sizes hash alike.
            unchecked
            {
                var hashCode = 64817;
                hashCode = (hashCode * 397) ^ Width.GetHashCode();
                hashCode = (hashCode * 397) ^ Height.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="WindowSize"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="WindowSize"/>.</returns>
        public override String ToString()
        {
            return $"[{nameof(Width)}={Width}, {nameof(Height)}={Height}]";
        }

        /// <summary>
        /// Creates an default instance of <see cref="WindowSize"/> object.
        /// </summary>
        /// <returns>A <see cref="WindowSize"/> object with the default values.</returns>
        public static WindowSize Empty()
        {
            return new WindowSize()
            {
                Width = 0,
                Height = 0
            };
        }

        public Boolean IsEmpty()
        {
            // A negative size such as (-1,5) is neither empty nor positive, and neither is (0,5).
            return Width == 0 && Height == 0;
        }

        public Boolean IsPositiveSize()
        {
            return Width > 0 && Height > 0;
        }

        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        /// <returns>A shallow copy of this object.</returns>
        public WindowSize ShallowCopy()
        {
            // All fields are ints, so a memberwise clone is already a full, independent copy.
            return (WindowSize)this.MemberwiseClone();
        }

        /// <summary>
        /// Returns a copy of this instance of class <see cref="WindowSize"/>.
        /// </summary>
        /// <returns>A new copy of this instance.</returns>
        public WindowSize DeepCopy()
        {
            // All fields are ints, so a memberwise clone is already a full, independent copy.
            return (WindowSize)this.MemberwiseClone();
        }

        /// <summary>
        /// Whether this instance and a instance specified by the 'other' parameter have the same value.
        /// </summary>
        /// <returns><c>true</c>, if this and the other instance are the same, <c>false</c> otherwise.</returns>
        /// <param name="other">Instance to compare with this instance.</param>
        private bool IsEqual(WindowSize other)
        {
            return this.Width == other.Width && this.Height == other.Height;
        }
    }
}
