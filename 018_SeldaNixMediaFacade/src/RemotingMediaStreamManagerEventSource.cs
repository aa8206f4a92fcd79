/*
 * Raises stream attach and detach events for the remoting media stream manager. Each key-based
 * overload builds the event args and passes them to the base class. The one-argument overloads
 * pass false for raiseAsync.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaFacade.Events;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    ///     Provides an event source for remoting media stream manager.
    /// </summary>
    public class RemotingMediaStreamManagerEventSource : MediaStreamManagerEventSourceBase
    {
        public RemotingMediaStreamManagerEventSource()
            : this(null)
        {
        }

        public RemotingMediaStreamManagerEventSource(ILoggerFacade loggerFacade)
        {
            // Create the logger
            Logger = new LazyLogger<RemotingMediaStreamManagerEventSource>(loggerFacade);
            Logger.Trace("Created");
        }

        internal void RaiseStreamAttachEvent(MediaStreamKey mediaStreamKey)
        {
            RaiseStreamAttachEvent(mediaStreamKey, false);
        }

        internal void RaiseStreamAttachEvent(MediaStreamKey mediaStreamKey, bool raiseAsync)
        {
            // Build the event args
            var mediaStreamSettings = new MediaStreamSettings(mediaStreamKey, MediaFacadeConstants.SourceKind);
            var eventArgs = new MediaStreamAttachEventArgs(mediaStreamSettings);

            RaiseStreamAttachEvent(eventArgs, raiseAsync);
        }

        internal void RaiseStreamDetachEvent(MediaStreamKey mediaStreamKey)
        {
            RaiseStreamDetachEvent(mediaStreamKey, false);
        }

        internal void RaiseStreamDetachEvent(MediaStreamKey mediaStreamKey, bool raiseAsync)
        {
            // Build the event args
            var eventArgs = new MediaStreamDetachEventArgs(mediaStreamKey);

            RaiseStreamDetachEvent(eventArgs, raiseAsync);
        }
    }
}
