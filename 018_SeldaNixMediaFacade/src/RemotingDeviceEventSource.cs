/*
 * Gives the device event source base class its logger: the parameterless constructor passes a null
 * facade, and the other wraps the facade in a LazyLogger typed to this class.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaFacade
{
    public class RemotingDeviceEventSource : DeviceEventSourceBase
    {
        public RemotingDeviceEventSource()
            : this(null)
        {
        }

        public RemotingDeviceEventSource(ILoggerFacade loggerFacade)
        {
            // Create the logger
            Logger = new LazyLogger<RemotingDeviceEventSource>(loggerFacade);
            Logger.Trace("Created");
        }
    }
}
