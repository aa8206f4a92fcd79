using System;

namespace SeldaNix.Common.App.Exceptions
{
    /// <summary>
    /// Thrown by ApplicationConstants when a path of the application cannot be worked out.
    /// </summary>
    [Serializable]
    public class ApplicationConstantsException : Exception
    {
        public ApplicationConstantsException(string message)
            : base(message)
        {
        }
    }
}
