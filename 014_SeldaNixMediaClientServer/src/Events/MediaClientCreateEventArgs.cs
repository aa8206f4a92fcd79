using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Server.Events
{
    /// <summary>
    /// Defines the creation event arguments for a media client instance
    /// </summary>
    public sealed class MediaClientCreateEventArgs : EventArgs
    {
        /// <summary>
        /// Retrieves the MediaClient creation result
        /// </summary>
        public IResult<MediaClientSettings> Result { get; }

        /// <summary>
        /// Constructor for the creation event arguments class
        /// </summary>
        public MediaClientCreateEventArgs(IResult<MediaClientSettings> result)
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
