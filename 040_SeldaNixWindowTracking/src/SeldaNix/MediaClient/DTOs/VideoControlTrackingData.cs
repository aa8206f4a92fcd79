using SeldaNix.WindowTracking.WindowTracking;
using System;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    public class VideoControlTrackingData : TrackingData
    {
        #region Public Methods

        /// <summary>
        /// Get-only and set only by the constructors, so an instance never changes and its hash
        /// stays stable while used as a dictionary key.
        /// </summary>
        public double Scale { get;  }
        public double HorizontalOffset { get; }
        public double VerticalOffset { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoControlTrackingData"/> class.
        /// </summary>
        /// <param name="scaleFactor">The scale factor.</param>
        /// <param name="horizontalOffset">The horizontal offset.</param>
        /// <param name="verticalOffset">The vertical offset.</param>
        public VideoControlTrackingData(double scaleFactor, double horizontalOffset, double verticalOffset)
        {
            Scale = scaleFactor;
            HorizontalOffset = horizontalOffset;
            VerticalOffset = verticalOffset;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoControlTrackingData"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public VideoControlTrackingData(VideoControlTrackingData value)
        {
            // A null value throws NullReferenceException here.
            Scale = value.Scale;
            HorizontalOffset = value.HorizontalOffset;
            VerticalOffset = value.VerticalOffset;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public override bool Equals(TrackingData other)
        {
            // A null or a different TrackingData subtype fails the cast and compares unequal.
            // Doubles compare exactly, so a NaN field makes an instance unequal to itself.
            VideoControlTrackingData otherData = other as VideoControlTrackingData;
            return otherData != null
                && Scale == otherData.Scale
                && HorizontalOffset == otherData.HorizontalOffset
                && VerticalOffset == otherData.VerticalOffset;
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR ignores field order: (1, 2, 3) and (1, 3, 2) get the same hash.
            return Scale.GetHashCode()
                ^ HorizontalOffset.GetHashCode()
                ^ VerticalOffset.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Doubled braces print literal braces, e.g. "VideoControlTrackingData { ScaleFactor:
            // 1.5, HorizontalOffset: 10, VerticalOffset: 0 }"; numbers use the current culture.
            return String.Format("{0} {{ ScaleFactor: {1}, HorizontalOffset: {2}, VerticalOffset: {3} }}",
                nameof(VideoControlTrackingData),
                Scale,
                HorizontalOffset,
                VerticalOffset);
        }
        #endregion Public Methods
    }
}
