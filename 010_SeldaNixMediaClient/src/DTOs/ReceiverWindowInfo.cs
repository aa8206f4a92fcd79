namespace SeldaNix.MediaClient.DTOs
{
    using System;
    using Interfaces;
    using Utilities;

    /// <summary>
    /// Private window container implementation.
    /// </summary>
    public class ReceiverWindowInfo : IReceiverWindowInfo, IEquatable<ReceiverWindowInfo>
    {
        /// <summary>
        /// ReceiverWindowInfo constructor
        /// </summary>
        /// <param name="window">Window Handle</param>
        /// <param name="windowGeometry">Window Position</param>
        public ReceiverWindowInfo(HWNDWrapper window, ICAWindowGeometry windowGeometry)
        {
            // Both values are stored as given, with no null check.
            this.Window = window;
            this.WindowGeometry = windowGeometry;
        }

        /// <summary>
        /// This property implementation is required for IReceiverWindowInfo.
        /// </summary>
        public HWNDWrapper Window { get; }

        /// <summary>
        /// This property implementation is required for IReceiverWindowInfo.
        /// </summary>
        public ICAWindowGeometry WindowGeometry { get; }

        /// <summary>
        /// Is this object equals other.
        /// </summary>
        /// <param name="other"> The other object. </param>
        /// <returns> True when the objects are equal. </returns>
        public bool Equals(ReceiverWindowInfo other)
        {
            if (other == null)
            {
                return false;
            }

            // Geometry is compared with ==, so unless that type overloads the operator, two
            // equal-valued geometries in different instances make the infos unequal.
            return this.Window == other.Window &&
                this.WindowGeometry == other.WindowGeometry;
        }
    }
}
