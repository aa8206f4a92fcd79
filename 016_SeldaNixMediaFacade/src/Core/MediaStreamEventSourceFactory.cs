using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaFacade.Interfaces;
using SeldaNix.MediaFacade.Interop;
using System;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// Represents a media stream event source factory
    /// </summary>
    internal class MediaStreamEventSourceFactory
    {
        /// <summary>
        /// The media client handle
        /// </summary>
        private readonly MediaClientHandle mediaClientHandle;

        /// <summary>
        /// The logger facade.
        /// </summary>
        private readonly ILoggerFacade loggerFacade;

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamEventSourceFactory" /> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle.</param>
        public MediaStreamEventSourceFactory(MediaClientHandle mediaClientHandle) : this(mediaClientHandle, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaStreamEventSourceFactory" /> class.
        /// </summary>
        /// <param name="mediaClientHandle">The media client handle.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        /// <exception cref="ArgumentNullException">mediaClientHandle - Media client handle argument is required!</exception>
        /// <exception cref="ArgumentException">mediaClientHandle - Media client handle argument is not valid!</exception>
        public MediaStreamEventSourceFactory(MediaClientHandle mediaClientHandle, ILoggerFacade loggerFacade) 
        {
            // The handle is validated at construction because every event source this factory
            // creates shares the same handle.
            if (mediaClientHandle == null)
                throw new ArgumentNullException(nameof(mediaClientHandle), "Media client handle argument is required!");

            if (!mediaClientHandle.IsValid)
                throw new ArgumentException(@"Media client handle argument is not valid!", nameof(mediaClientHandle));

            this.mediaClientHandle = mediaClientHandle;
            // A null logger facade is accepted and passed on to every created source.
            this.loggerFacade = loggerFacade;

        }

        /// <summary>
        /// Create a media stream event source.
        /// </summary>
        /// <param name="mediaStreamKey">The media stream key.</param>
        /// <returns>
        /// The media stream event source
        /// </returns>
        public IMediaStreamEventSource Create(MediaStreamKey mediaStreamKey)
        {
            // Each call returns a new event source; the factory does not cache or track them.
            return new MediaStreamEventSource(mediaClientHandle, mediaStreamKey, loggerFacade);
        }
    }
}
