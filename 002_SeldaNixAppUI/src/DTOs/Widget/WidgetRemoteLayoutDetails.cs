namespace SeldaNix.AppUI.DTOs.Widget
{
    using MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;
    using CSize = WindowSize;

    /// <summary>
    /// Describes the remote video layout mode and count of the layout items.
    /// This class is JSON serializable.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class WidgetRemoteLayoutDetails : IEquatable<WidgetRemoteLayoutDetails>
    {
        /// <summary>
        /// Gets or sets the video mode.
        /// </summary>
        public WidgetRemoteVideoMode VideoMode { get; set; }

        /// <summary>
        /// Gets or sets the video layout mode.
        /// </summary>
        public WidgetRemoteVideoLayoutMode VideoLayoutMode { get; set; }

        /// <summary>
        /// Gets or sets the count of the video participants.
        /// </summary>
        public int VideoCount { get; set; }

        /// <summary>
        /// Gets or sets the count of the audio only participants.
        /// </summary>
        public int AudioOnlyCount { get; set; }

        /// <summary>
        /// Gets or sets the size of the layout container.
        /// </summary>
        public CSize LayoutContainerSize { get; set; } = CSize.Empty();

        /// <summary>
        /// Gets or sets the size of the max video.
        /// </summary>
        public CSize MaxVideoSize { get; set; } = CSize.Empty();

        #region IEquatable Support
        /// <summary>
        /// Allows objects to tell if they are equal to each other based on some criteria
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Any other type or null returns false. The pattern match sends matching objects to
            // the typed Equals.
            return ReferenceEquals(this, obj) || (obj is WidgetRemoteLayoutDetails other && Equals(other));
        }

        /// <summary>
        /// Allows objects to tell if they are equal to each other based on some criteria
        /// </summary>
        /// <param name="other">other object to compare to</param>
        /// <returns></returns>
        public bool Equals(WidgetRemoteLayoutDetails other)
        {
            // A null argument is never equal.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Fields are compared in declaration order, and the first difference returns false.
            if (VideoMode != other.VideoMode)
            {
                return false;
            }

            if (VideoLayoutMode != other.VideoLayoutMode)
            {
                return false;
            }

            if (VideoCount != other.VideoCount)
            {
                return false;
            }

            if (AudioOnlyCount != other.AudioOnlyCount)
            {
                return false;
            }

            // The sizes are compared with CSize's own != operator.
            if (LayoutContainerSize != other.LayoutContainerSize)
            {
                return false;
            }

            if (MaxVideoSize != other.MaxVideoSize)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a unique identifier for the given instance
        /// Important: If the equal method is overridden than this has to be overridden too as
        /// they are important in maintaining the contracts of certain C# collections
        /// to have unique objects for the keys. Especially hashtable and dictionary. 
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Each field multiplies the running value by 397 and XORs in the next. Example:
                // VideoMode 1 and VideoLayoutMode 2 give 1*397 ^ 2 = 399.
                var hashCode = (int)VideoMode;
                hashCode = (hashCode * 397) ^ (int)VideoLayoutMode;
                hashCode = (hashCode * 397) ^ VideoCount;
                hashCode = (hashCode * 397) ^ AudioOnlyCount;
                hashCode = (hashCode * 397) ^ LayoutContainerSize.GetHashCode();
                hashCode = (hashCode * 397) ^ MaxVideoSize.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Allows objects to tell if they are equal to each other based on some criteria
        /// Overloads the == operator for the type for easy comparison.
        /// </summary>
        /// <param name="left">left operand</param>
        /// <param name="right">right operand</param>
        /// <returns></returns>
        public static bool operator ==(WidgetRemoteLayoutDetails left, WidgetRemoteLayoutDetails right)
        {
            // Two nulls are equal. A null left side with a non-null right side is not equal, and
            // Equals is never called on null.
            return ReferenceEquals(left, right) || !ReferenceEquals(left, null) && left.Equals(right);
        }

        /// <summary>
        /// Allows objects to tell if they are not equal to each other based on some criteria
        /// Overloads the != operator for the type for easy comparison.
        /// </summary>
        /// <param name="left">left operand</param>
        /// <param name="right">right operand</param>
        /// <returns></returns>
        public static bool operator !=(WidgetRemoteLayoutDetails left, WidgetRemoteLayoutDetails right)
        {
            // Defined through == so the two operators always agree.
            return !(left == right);
        }
        #endregion
    }
}
