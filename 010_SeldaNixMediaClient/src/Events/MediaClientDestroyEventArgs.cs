/*
 * Event payload carrying the untyped result of destroying a media client; the constructor throws
 * ArgumentNullException when the result is null.
 */
using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Events
{
    public sealed class MediaClientDestroyEventArgs : EventArgs
    {
        public IResult Result { get; }

        public MediaClientDestroyEventArgs(IResult result)
        {
            Result = result ?? throw new ArgumentNullException(nameof(result), "Result argument is required!");
        }
    }
}
