using SeldaNix.WindowTracking.Interfaces;
using SeldaNix.WindowTracking.WindowTracking;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaFacade.Interfaces;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    /// Factory to create a WPF version of Citrix media facade.
    /// </summary>
    public class MediaFacadeFactory : IMediaFacadeFactory
    {
        /// <summary>
        /// Creates a WPF version of Citrix media facade.
        /// </summary>
        /// <param name="settings">Settings for creating a media facade.</param>
        /// <param name="loggerFacade"> Logger facade to be used by Media Client.</param>
        /// <returns>A WPF version of citrix media facade</returns>
        public IMediaFacade Create(MediaClientSettings settings, ILoggerFacade loggerFacade)
        {
            // Passes no tracking manager factory, so the internal overload always builds the WPF
            // one here.
            return Create(settings, null, loggerFacade);    
        }

        /// <summary>
        /// Internal so callers inside the assembly can supply their own tracking manager factory;
        /// null falls back to the WPF default.
        /// </summary>
        internal IMediaFacade Create(MediaClientSettings settings, ITrackingManagerFactory trackingManagerFactory, ILoggerFacade loggerFacade)
        {
            // The default factory shares the caller's logger with the facade.
            trackingManagerFactory = trackingManagerFactory ?? new WpfTrackingManagerFactory(loggerFacade);
            return new CitrixMediaFacade(settings, trackingManagerFactory, loggerFacade);
        }
    }

}
