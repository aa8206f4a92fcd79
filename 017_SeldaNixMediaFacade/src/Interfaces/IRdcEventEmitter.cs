namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Represents an interface to emit events for the Rdc MediaFacade.
    /// </summary>
    public interface IRdcEventEmitter
    {
        /// <summary>
        /// Invokes the RdcEventCallback method.
        /// </summary>
        /// <param name="messageType">An integral message type.</param>
        /// <param name="data">Event specific data.</param>
        void RaiseRdcEventCallback(int messageType, string data);
    }
}
