/*
 * A settable placement target with horizontal and vertical integer offsets, given value semantics.
 * Two instances are equal when all three values match, and the hash mixes the same three. The copy
 * constructor, ShallowCopy and DeepCopy each return a new instance holding the same three values.
 */
namespace SeldaNix.AppUI.DTOs.Widget
{
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Represents the settings to control location of the widget.
    /// </summary>
    [Serializable]
    public sealed class PlacementSettings : IEquatable<PlacementSettings>
    {
        /// <summary>
        /// Gets or sets the placement target location where the balloon should appear.
        /// </summary>
        [JsonProperty("placementTarget")]
        [DefaultValue(PlacementTarget.Default)]
        public PlacementTarget PlacementTarget { get; set; }

        /// <summary>
        /// The horizontal offset of the tooltip from the placement target.
        /// </summary>
        [JsonProperty("horizontalOffset")]
        [DefaultValue(0)]
        public int HorizontalOffset { get; set; }

        /// <summary>
        /// The vertical offset of the tooltip from the placement target.
        /// </summary>
        [JsonProperty("verticalOffset")]
        [DefaultValue(0)]
        public int VerticalOffset { get; set; }

        public PlacementSettings()
        {
        }

        /// <summary>
        /// A null source is allowed and leaves the new instance at its CLR defaults, 0 for both
        /// offsets; the DefaultValue attributes set nothing.
        /// </summary>
        public PlacementSettings(PlacementSettings source)
        {
            if (source == null)
            {
                return;
            }
            // The this. prefix marks the property rather than the PlacementTarget type that has
            // the same name.
            this.PlacementTarget = source.PlacementTarget;
            HorizontalOffset = source.HorizontalOffset;
            VerticalOffset = source.VerticalOffset;
        }

        #region IEquatable Support
        public bool Equals(PlacementSettings other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return ReferenceEquals(this, other) || other.GetType() == GetType() && IsEqual(other);
        }

        /// <summary>
        /// Two nulls or one instance give true, and a null left with a non-null right gives false.
        /// Otherwise Equals decides, and it returns false for a null right, so neither side throws.
        /// </summary>
        public static bool operator ==(PlacementSettings left, PlacementSettings right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (ReferenceEquals(left, null))
            {
                return false;
            }
            return left.Equals(right);
        }

        public static bool operator !=(PlacementSettings left, PlacementSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// GetType is compared before the cast, so an object of any other type returns false
        /// instead of throwing.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return ReferenceEquals(this, obj) || obj.GetType() == GetType() && IsEqual((PlacementSettings)obj);
        }

        /// <summary>
        /// Starts from 64817 * 397 = 25,732,349, then multiplies by 397 and XORs each value's hash,
        /// with unchecked letting products wrap. For example, with a target hash of 0 the next
        /// product, 10,215,742,553, wraps to 1,625,807,961 before HorizontalOffset is XORed in.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (64817 * 397) ^ this.PlacementTarget.GetHashCode();
                hashCode = (hashCode * 397) ^ HorizontalOffset.GetHashCode();
                hashCode = (hashCode * 397) ^ VerticalOffset.GetHashCode();
                return hashCode;
            }
        }
        #endregion

        public override string ToString()
        {
            return $"[PlacementTarget={this.PlacementTarget}, HorizontalOffset={HorizontalOffset}, VerticalOffset={VerticalOffset}]";
        }

        public PlacementSettings ShallowCopy()
        {
            return (PlacementSettings)MemberwiseClone();
        }

        /// <summary>
        /// MemberwiseClone already copies each field, so the reassignments below leave the clone
        /// unchanged and the result matches ShallowCopy.
        /// </summary>
        public PlacementSettings DeepCopy()
        {
            PlacementSettings clone = (PlacementSettings)MemberwiseClone();
            clone.PlacementTarget = this.PlacementTarget;
            clone.HorizontalOffset = HorizontalOffset;
            clone.VerticalOffset = VerticalOffset;
            return clone;
        }

        #region IEquatable helpers
        bool IsEqual(PlacementSettings other)
        {
            return
                    this.PlacementTarget == other.PlacementTarget &&
                    HorizontalOffset == other.HorizontalOffset &&
                    VerticalOffset == other.VerticalOffset;
        }
        #endregion
    }
}
