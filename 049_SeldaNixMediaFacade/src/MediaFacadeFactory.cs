/*
 * Builds media facades by routing the public overload into an internal one, which supplies a
 * default tracking manager factory before constructing a loopback facade.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaFacade.Interfaces;
using SeldaNix.WindowTracking.Interfaces;

namespace SeldaNix.MediaFacade
{
    public class MediaFacadeFactory : IMediaFacadeFactory
    {
        /// <summary>
        /// Create a Media Facade
        /// </summary>
        public IMediaFacade Create(MediaClientSettings settings, ILoggerFacade loggerFacade)
        {
            return this.Create(settings, trackingManagerFactory: null, loggerFacade: loggerFacade);
        }

        /// <summary>
        /// Lets code within the assembly pass its own tracking manager factory; null selects the
        /// WPF default, which is given the same logger.
        /// </summary>
        internal IMediaFacade Create(MediaClientSettings settings,
                                            ITrackingManagerFactory trackingManagerFactory, 
                                            ILoggerFacade loggerFacade)
        {
            if (trackingManagerFactory == null)
            {
                trackingManagerFactory = new WindowTracking.WindowTracking.WpfTrackingManagerFactory(loggerFacade);
            }
            return new LoopbackMediaFacade(settings, trackingManagerFactory, loggerFacade);
        }
    }
}
