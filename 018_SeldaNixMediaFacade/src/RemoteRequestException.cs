using System;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    /// This exception is thrown when a remote request cannot be processed. The local client can catch
    /// this exception and try to do something about it.
    /// </summary>
    [Serializable]
    public class RemoteRequestException : Exception
    {
        public RemoteRequestException(string message) : base(message)
        {
        }
        
        public RemoteRequestException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
