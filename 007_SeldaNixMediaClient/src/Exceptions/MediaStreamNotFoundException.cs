using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Exceptions
{
    /// <summary>
    /// Raised when no media stream has the requested key.
    /// </summary>
    [Serializable]
    public class MediaStreamNotFoundException : MediaClientException
    {
        public MediaStreamNotFoundException(MediaStreamKey mediaStreamKey, string message) : base(message)
        {
            MediaStreamKey = mediaStreamKey;
        }

        public MediaStreamKey MediaStreamKey { get; }
    }
}
