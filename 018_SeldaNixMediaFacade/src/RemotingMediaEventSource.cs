using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    ///     Provides event source for general purpose event delegates.
    /// </summary>
    public class RemotingMediaEventSource : MediaEventSourceBase
    {
        public RemotingMediaEventSource()
            : this(null)
        {
        }

        /// <summary>
        /// The logger is typed on this class so its output is attributed to the media event source.
        /// </summary>
        public RemotingMediaEventSource(ILoggerFacade loggerFacade)
        {
            // Create the logger
            Logger = new LazyLogger<RemotingMediaEventSource>(loggerFacade);
            Logger.Trace("Created");
        }
    }
}
