using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Server.Events
{
    /// <summary>
    /// Defines the destroy event arguments for a media client instance
    /// </summary>
    public sealed class MediaClientDestroyEventArgs : EventArgs
    {
        /// <summary>
        /// Retrieves the result code for the destroy operation
        /// </summary>
        public IResult Result { get; }

        /// <summary>
        /// Constructor for the creation event arguments class
        /// </summary>
        public MediaClientDestroyEventArgs(IResult result)
        {
            // A result is required so that handlers can read Result without a null check.
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result), "Result argument is required!");
            }

            Result = result;
        }
    }
}
