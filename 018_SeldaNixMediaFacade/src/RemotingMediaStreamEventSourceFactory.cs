using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaFacade.Interfaces;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    ///     Builds a media stream event source factory for remoting.
    /// </summary>
    public class RemotingMediaStreamEventSourceFactory
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RemotingMediaStreamEventSourceFactory()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loggerFacade">Logger</param>
        public RemotingMediaStreamEventSourceFactory(ILoggerFacade loggerFacade)
        {
            // May be null; it is passed unchanged to every created event source.
            this.loggerFacade = loggerFacade;
        }

        /// <summary>
        ///     Creates an instance.
        /// </summary>
        /// <param name="mediaStreamKey">Media Stream Key</param>
        /// <returns>
        ///     Instance
        /// </returns>
        public IMediaStreamEventSource Create(MediaStreamKey mediaStreamKey)
        {
            // Each call builds a new source; nothing is cached per key.
            return new RemotingMediaStreamEventSource(mediaStreamKey, this.loggerFacade);
        }

        private readonly ILoggerFacade loggerFacade;
    }
}
