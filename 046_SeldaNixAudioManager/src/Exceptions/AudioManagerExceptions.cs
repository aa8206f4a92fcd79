using System;

namespace SeldaNix.AudioManager.Exceptions
{
    /// <summary>
    /// Thrown when an audio player or recorder key is empty or already taken.
    /// </summary>
    public sealed class InvalidKeyException : Exception
    {
        public InvalidKeyException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Thrown when an audio player source can't be opened.
    /// </summary>
    public sealed class InvalidAudioSourceException : Exception
    {
        public InvalidAudioSourceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Thrown when the audio device of a player or recorder is not found.
    /// </summary>
    public sealed class DeviceNotFoundException : Exception
    {
        public DeviceNotFoundException(string message) : base(message)
        {
        }
    }
}
