using Newtonsoft.Json;
using System;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Instances are mutable and used as hash keys by value, so changing a property after insertion
    /// into a set or dictionary loses the entry.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class DisplayDevice : IEquatable<DisplayDevice>, ICopyable<DisplayDevice>
    {
        /// <summary>
        /// Display device identification number (base 1)
        /// </summary>
        public int DisplayNumber { get; set; } = 0;

        /// <summary>
        /// Display device name
        /// </summary>
        public string DeviceName { get; set; } = null;

        /// <summary>
        /// Is this primary display device
        /// </summary>
        public bool Primary { get; set; } = false;

        /// <summary>
        /// Bit flags that specify remote settings (reserved)
        /// </summary>
        public uint Flags { get; set; } = 0;

        /// <summary>
        /// Display device monitor rectangle
        /// </summary>
        public DesktopRect MonitorRect { get; set; } = null;

        /// <summary>
        /// Display device desktop work area rectangle
        /// </summary>
        public DesktopRect WorkRect { get; set; } = null;

        /// <summary>
        /// Default ctor.
        /// </summary>
        public DisplayDevice()
        {
        }

        /// <summary>
        /// Copy ctor
        /// </summary>
        /// <param name="original">Object to be copied.</param>
        public DisplayDevice(DisplayDevice original)
        {
            // A null source leaves every property at its default, so DeviceName, MonitorRect and
            // WorkRect stay null rather than empty.
            if (original == null)
            {
                return;
            }

            DisplayNumber = original.DisplayNumber;
            // A copied instance never has null reference properties: a missing name becomes empty
            // and missing rectangles become new ones, so a copy of a device with null fields is
            // not equal to its source.
            DeviceName = original.DeviceName ?? string.Empty;
            Primary = original.Primary;
            Flags = original.Flags;
            MonitorRect = original.MonitorRect?.DeepCopy() ?? new DesktopRect();
            WorkRect = original.WorkRect?.DeepCopy() ?? new DesktopRect();
        }

        /// <summary>
        /// Creates a Deep Copy of the current object
        /// </summary>
        public DisplayDevice DeepCopy()
        {
            return new DisplayDevice(this);
        }

        /// <summary>
        /// Determines whether the specified <see cref="DisplayDevice"/> is equal to the current <see cref="DisplayDevice"/>.
        /// </summary>
        /// <param name="other">The <see cref="DisplayDevice"/> to compare with the current <see cref="DisplayDevice"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="DisplayDevice"/> is equal to the current
        /// <see cref="Object"/>; otherwise, <c>false</c>.</returns>
        public bool Equals(DisplayDevice other)
        {
            // Cast to object for the same reason: comparing to null through the overloaded
            // operator would recurse.
            if ((object)other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (DisplayNumber != other.DisplayNumber)
            {
                return false;
            }
            if (!string.Equals(DeviceName, other.DeviceName))
            {
                return false;
            }
            if (Primary != other.Primary)
            {
                return false;
            }
            if (Flags != other.Flags)
            {
                return false;
            }
            // Uses the DesktopRect operators, so rectangles compare as the type defines them, not
            // by reference unless that type does so.
            if (MonitorRect != other.MonitorRect)
            {
                return false;
            }
            return WorkRect == other.WorkRect;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
        /// <returns><c>true</c> if the specified <see cref="Object"/> is equal to the current
        /// <see cref="Object"/>; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as DisplayDevice);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="DisplayDevice"/>.</returns>
        public override int GetHashCode()
        {
            // Overflow must wrap here; under a checked build the multiplications would throw for
            // large hashes.
            unchecked
            {
                // Hashes the same fields that Equals compares, so equal devices give equal hash
                // codes as long as DesktopRect keeps the same rule.
                int result = DeviceName != null ? DeviceName.GetHashCode() : 0;
                result = (result * 397) ^ DisplayNumber;
                result = (result * 397) ^ Primary.GetHashCode();
                // The cast keeps all 32 bits of Flags; values above int.MaxValue turn negative,
                // which is harmless for hashing.
                result = (result * 397) ^ (int)Flags;
                result = (result * 397) ^ (MonitorRect != null ? MonitorRect.GetHashCode() : 0);
                result = (result * 397) ^ (WorkRect != null ? WorkRect.GetHashCode() : 0);
                return result;
            }
        }

        /// <summary>
        /// Equality
        /// </summary>
        /// <param name="left">LHS</param>
        /// <param name="right">RHS</param>
        /// <returns>Comparison result.</returns>
        public static bool operator ==(DisplayDevice left, DisplayDevice right)
        {
            // Checked first so that two nulls compare equal and a device compares equal to itself
            // without calling Equals.
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }
            // Cast to object so this null test does not call this operator again and recurse.
            if ((object)left == null)
            {
                return false;
            }
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality
        /// </summary>
        /// <param name="left">LHS</param>
        /// <param name="right">RHS</param>
        /// <returns>Comparison result.</returns>
        public static bool operator !=(DisplayDevice left, DisplayDevice right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Prints a user readable version of this object.
        /// </summary>
        public override string ToString()
        {
            // Only number, name and primary state are printed; flags and rectangles are left out,
            // so two unequal devices can print the same text.
            return string.Format(@"{0} = {1}, {2} = {3}, {4} = {5}", nameof(DisplayNumber), DisplayNumber, nameof(DeviceName), DeviceName, nameof(Primary), Primary);
        }
    }
}
