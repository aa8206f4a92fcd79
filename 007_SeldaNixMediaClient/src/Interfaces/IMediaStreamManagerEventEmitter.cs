/*
 * Declares methods that raise stream attach and stream detach events. Each event has an overload
 * that takes a raiseAsync flag choosing how the event is delivered.
 */
#region Using Directives

using SeldaNix.MediaClient.Events;

#endregion

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IMediaStreamManagerEventEmitter
    {
        #region Public Methods

        void RaiseStreamAttachEvent(
            MediaStreamAttachEventArgs args);

        void RaiseStreamAttachEvent(
            MediaStreamAttachEventArgs args,
            bool raiseAsync);

        void RaiseStreamDetachEvent(
            MediaStreamDetachEventArgs args);

        void RaiseStreamDetachEvent(
            MediaStreamDetachEventArgs args,
            bool raiseAsync);

        #endregion
    }
}
