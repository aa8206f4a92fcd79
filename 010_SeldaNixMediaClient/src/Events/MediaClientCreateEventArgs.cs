/*
 * Event payload carrying the settings result of a media client creation; the constructor throws
 * ArgumentNullException when the result is null.
 */
using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Events
{
    public sealed class MediaClientCreateEventArgs : EventArgs
    {
        public IResult<MediaClientSettings> Result { get; }

        public MediaClientCreateEventArgs(IResult<MediaClientSettings> result)
        {
            Result = result ?? throw new ArgumentNullException(nameof(result), "Result argument is required!");
        }
    }
}
