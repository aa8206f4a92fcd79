/*
 * Gives the diagnostics event source base class its logger: the parameterless constructor forwards
 * a null facade, and the other wraps that facade in a LazyLogger typed to this class, then traces
 * creation.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaFacade
{
    public class RemotingDiagnosticsEventSource : DiagnosticsEventSourceBase
    {
        public RemotingDiagnosticsEventSource()
            : this(null)
        {
        }

        public RemotingDiagnosticsEventSource(ILoggerFacade loggerFacade)
        {
            // Create the logger
            Logger = new LazyLogger<RemotingDiagnosticsEventSource>(loggerFacade);
            Logger.Trace("Created");
        }
    }
}
