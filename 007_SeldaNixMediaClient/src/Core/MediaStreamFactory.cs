/*
 * Builds media stream objects from caller-supplied settings, handing each one the facade, frame
 * source factory and optional logger injected at construction. Create and CreateAsync run the same
 * checks before calling one private builder, and CreateAsync moves that construction onto a thread
 * pool task.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaFacade.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Core
{
    public class MediaStreamFactory : IMediaStreamFactory
    {
        #region Members

        /// <summary>
        /// May be null when the two-argument constructor is used; it is passed to every stream
        /// unchecked.
        /// </summary>
        private readonly ILoggerFacade loggerFacade;
        private readonly IMediaFacade mediaFacade;
        private readonly IMediaFrameSourceFactory mediaFrameSourceFactory;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Chains to the full constructor with a null logger, making logging optional.
        /// </summary>
        public MediaStreamFactory(
            IMediaFacade mediaFacade,
            IMediaFrameSourceFactory mediaFrameSourceFactory) : this(mediaFacade, mediaFrameSourceFactory, null)
        {
        }

        public MediaStreamFactory(
            IMediaFacade mediaFacade,
            IMediaFrameSourceFactory mediaFrameSourceFactory,
            ILoggerFacade loggerFacade)
        {
            // Rejecting nulls here lets CreateMediaStreamInternal pass these dependencies on
            // without checking them again.
            this.mediaFacade = mediaFacade ?? throw new ArgumentNullException(nameof(mediaFacade), "Failed to create media stream factory");
            this.mediaFrameSourceFactory = mediaFrameSourceFactory ?? throw new ArgumentNullException(nameof(mediaFrameSourceFactory), "Failed to create media stream factory");
            this.loggerFacade = loggerFacade;
        }

        #endregion

        #region IMediaStreamFactory

        /// <summary>
        /// Create a media stream with provided media context data and
        /// media settings required to produce media frames.
        /// </summary>
        public IMediaStream Create(MediaStreamSettings mediaStreamSettings)
        {
            if (mediaStreamSettings == null)
            {
                throw new ArgumentNullException(nameof(mediaStreamSettings), "Media stream settings argument is required!");
            }

            // Settings that are present but whose key fails IsValid are refused before any stream
            // is built.
            if (!mediaStreamSettings.MediaStreamKey.IsValid())
            {
                throw new ArgumentException("The media stream key is invalid.", nameof(mediaStreamSettings));
            }

            return this.CreateMediaStreamInternal(mediaStreamSettings);
        }

        /// <summary>
        /// Factory method that create a media stream with provided media context data and
        /// media settings required to produce media frames.
        /// </summary>
        public async Task<IMediaStream> CreateAsync(MediaStreamSettings mediaStreamSettings)
        {
            // Because this method is async, these argument exceptions are stored in the returned
            // task and surface when it is awaited, not at the call.
            if (mediaStreamSettings == null)
            {
                throw new ArgumentNullException(nameof(mediaStreamSettings), "Media stream settings argument is required!");
            }

            if (!mediaStreamSettings.MediaStreamKey.IsValid())
            {
                throw new ArgumentException("The media stream key is invalid.", nameof(mediaStreamSettings));
            }

            // Construction runs on the thread pool, and ConfigureAwait(false) means the return
            // does not resume on the caller's synchronization context.
            var result = await Task.Run(() => this.CreateMediaStreamInternal(mediaStreamSettings)).ConfigureAwait(false);

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each call builds a new stream; instances are not cached or reused.
        /// </summary>
        private IMediaStream CreateMediaStreamInternal(MediaStreamSettings mediaStreamSettings)
        {
            return new MediaStream(mediaStreamSettings, this.mediaFacade, this.mediaFrameSourceFactory, this.loggerFacade);
        }

        #endregion
    }
}
