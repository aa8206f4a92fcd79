using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Interface to create MediaFacade objects.
    /// </summary>
    public interface IMediaFacadeFactory
    {
        /// <summary>
        /// Creates MediaFacade with the required media settings and logger.
        /// </summary>
        /// <param name="settings">Media client settings.</param>
        /// <param name="loggerFacade">Instance of Logger facade.</param>
        /// <returns>A MediaFacade object.</returns>
        IMediaFacade Create(MediaClientSettings settings, ILoggerFacade loggerFacade);
    }
}
