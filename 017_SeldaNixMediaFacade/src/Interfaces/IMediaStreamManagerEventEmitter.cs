using SeldaNix.MediaFacade.Events;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Represents an interface to emit events in a MediaStreamManager.
    /// </summary>
    public interface IMediaStreamManagerEventEmitter
    {
        /// <summary>
        /// Raises the StreamAttachEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaStreamAttachEventArgs data.</param>
        void RaiseStreamAttachEvent(MediaStreamAttachEventArgs args);

        /// <summary>
        /// Raises the StreamAttachEvent event.
        /// </summary>
        /// <param name="args">MediaStreamAttachEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseStreamAttachEvent(MediaStreamAttachEventArgs args, bool raiseAsync);

        /// <summary>
        /// Raises the StreamDetachEvent event asynchronously.
        /// </summary>
        /// <param name="args">MediaStreamDetachEventArgs data.</param>
        void RaiseStreamDetachEvent(MediaStreamDetachEventArgs args);

        /// <summary>
        /// Raises the StreamDetachEvent event.
        /// </summary>
        /// <param name="args">MediaStreamDetachEventArgs data.</param>
        /// <param name="raiseAsync">Weather to raise the event asynchronously.</param>
        void RaiseStreamDetachEvent(MediaStreamDetachEventArgs args, bool raiseAsync);
    }
}
