namespace SeldaNix.MediaClient.Core
{
    using SeldaNix.Logging.Interfaces;

    using System;
    using System.Threading.Tasks;

    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// A factory class for creating <see cref="ParticipantStream"/> that allows consuming media from the participant's backing media stream
    /// </summary>
    public sealed class ParticipantStreamFactory
    {
        /// <summary>
        /// The logger facade to pass down to the participant stream when created
        /// </summary>
        private readonly ILoggerFacade loggerFacade;

        /// <summary>
        /// The reference to the media frame source factory to pass down a participant stream when created
        /// </summary>
        private readonly IMediaFrameSourceFactory mediaFrameSourceFactory;

        /// <summary>
        /// The reference to the media stream locator to pass down to the participant stream when created
        /// </summary>
        private readonly IMediaStreamLocator mediaStreamLocator;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParticipantStreamFactory"/> class.
        /// </summary>
        /// <param name="mediaStreamLocator">The media stream locator</param>
        /// <param name="mediaFrameSourceFactory">The media frame source factory</param>
        public ParticipantStreamFactory(
            IMediaStreamLocator mediaStreamLocator,
            IMediaFrameSourceFactory mediaFrameSourceFactory)
            : this(mediaStreamLocator, mediaFrameSourceFactory, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParticipantStreamFactory"/> class.
        /// </summary>
        /// <param name="mediaStreamLocator">The media stream locator</param>
        /// <param name="mediaFrameSourceFactory">The media frame source factory</param>
        /// <param name="loggerFacade">The logger facade</param>
        public ParticipantStreamFactory(
            IMediaStreamLocator mediaStreamLocator,
            IMediaFrameSourceFactory mediaFrameSourceFactory,
            ILoggerFacade loggerFacade)
        {
            // Validate argument(s)
            this.mediaStreamLocator = mediaStreamLocator ?? throw new ArgumentNullException(nameof(mediaStreamLocator), "Media stream locator argument is required!");
            // The logger facade may be null, and it is passed through unchanged to every stream
            // this factory creates.
            this.mediaFrameSourceFactory = mediaFrameSourceFactory ?? throw new ArgumentNullException(nameof(mediaFrameSourceFactory), "Media frame source factory argument is required!");
            this.loggerFacade = loggerFacade;
        }

        /// <summary>
        /// Creates the backing media stream reference
        /// </summary>
        public ParticipantStream Create(ParticipantStreamSettings participantStreamSettings)
        {
            // The settings are checked here as well as in the ParticipantStream constructor.
            // CreateAsync therefore fails on the calling thread before any work is queued.
            ValidateArguments(participantStreamSettings);

            return CreateParticipantStreamInternal(participantStreamSettings);
        }

        /// <summary>
        /// Creates the backing media stream reference asynchronously
        /// </summary>
        public async Task<ParticipantStream> CreateAsync(ParticipantStreamSettings participantStreamSettings)
        {
            ValidateArguments(participantStreamSettings);

            // Construction runs on a thread-pool thread, so the constructor's locator-free setup
            // and logging happen off the caller's context.
            var mediaStreamReference = await Task.Run(() =>
            {
                return CreateParticipantStreamInternal(participantStreamSettings);
            }).ConfigureAwait(false);

            return mediaStreamReference;
        }

        /// <summary>
        /// Validate the arguments
        /// </summary>
        private static void ValidateArguments(ParticipantStreamSettings participantStreamSettings)
        {
            // Validate argument(s)
            if (participantStreamSettings == null)
            {
                throw new ArgumentNullException(nameof(participantStreamSettings), "Participant stream settings argument is required!");
            }

            if (!participantStreamSettings.ParticipantKey.IsValid())
            {
                throw new ArgumentException($"Participant key must be valid", nameof(participantStreamSettings));
            }
        }

        /// <summary>
        /// Creates the participant stream internally
        /// </summary>
        private ParticipantStream CreateParticipantStreamInternal(ParticipantStreamSettings participantStreamSettings)
        {
            return new ParticipantStream(participantStreamSettings, this.mediaStreamLocator, this.mediaFrameSourceFactory, this.loggerFacade);
        }
    }
}
