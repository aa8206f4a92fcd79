using System;

namespace SeldaNix.MediaClient.Protocol.Transport
{
    /// <summary>
    /// The Receive Event Arguments.
    /// </summary>
    public class ReceiveEventArgs : EventArgs
    {
        private readonly byte[] data;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiveEventArgs"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public ReceiveEventArgs(byte[] data)
        {
            // The array is kept by reference, and GetData returns the same instance.
            this.data = data;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns></returns>
        public byte[] GetData()
        {
            return this.data;
        }
    }
}
