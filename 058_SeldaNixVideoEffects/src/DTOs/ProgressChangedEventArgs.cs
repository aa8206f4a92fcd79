using System;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines a progress changed event args instance.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The default constructor
        /// </summary>
        /// <param name="bytesReceived">bytes rsceived</param>
        /// <param name="totalBytesToReceive">total bytes to receive</param>
        /// <param name="progressPercentage">progress percentage</param>
        public ProgressChangedEventArgs(long bytesReceived, long? totalBytesToReceive, double? progressPercentage)
        {
            // Set only here; all three properties have private setters.
            BytesReceived = bytesReceived;
            // The total and the percentage may be null, so handlers must not assume either is
            // available. BytesReceived is always set.
            TotalBytesToReceive = totalBytesToReceive;
            ProgressPercentage = progressPercentage;
        }

        /// <summary>
        /// Gets the byte received.
        /// </summary>
        public long BytesReceived { get; private set; }

        /// <summary>
        /// The total bytes to receive
        /// </summary>
        public long? TotalBytesToReceive { get; private set; }

        /// <summary>
        /// The progress percentage
        /// </summary>
        public double? ProgressPercentage { get; private set; }
    }
}
