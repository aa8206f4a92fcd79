/*
 * Builds a new WpfTrackingManager for each set of tracking settings, with its own timer and
 * DesktopTracker, reusing one logger facade.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.WindowTracking.DTOs;
using SeldaNix.WindowTracking.Interfaces;

namespace SeldaNix.WindowTracking.WindowTracking
{
    public class WpfTrackingManagerFactory : ITrackingManagerFactory
    {
        private ILoggerFacade loggerFacade;
        public WpfTrackingManagerFactory(ILoggerFacade loggerFacade)
        {
            this.loggerFacade = loggerFacade;
        }

        public TrackingManager Create(TrackingSettings trackingSettings)
        {
            // A null logger facade is not rejected here; the manager constructor throws instead.
            return new WpfTrackingManager(trackingSettings, this.loggerFacade);
        }
    }
}
