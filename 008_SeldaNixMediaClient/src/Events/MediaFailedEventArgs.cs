namespace SeldaNix.MediaClient.Events
{
    using System;

    /// <summary>
    /// Holds information about media failure.
    /// </summary>
    public sealed class MediaFailedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the MediaFailedEventArgs class.
        /// </summary>
        public MediaFailedEventArgs()
        {
        }
    }
}
