/*
 * Sealed, serializable exception for frame rendering failures, carrying only a message and an
 * optional inner exception.
 */
using System;

namespace SeldaNix.MediaClient.WPF.Exceptions
{
    [Serializable]
    public sealed class FrameRenderingException : Exception
    {
        public FrameRenderingException()
        {
        }

        public FrameRenderingException(string message) : base(message)
        {
        }

        public FrameRenderingException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
