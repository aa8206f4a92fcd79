namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Threading.Tasks;
    using DTOs;
    using Interfaces;

    /// <summary>
    /// Gets a frame from cache for the given participant
    /// </summary>
    public sealed class MediaClientGetLastFrameForParticipantCommand : MediaClientAsyncCommand<VideoFrameData>
    {
        #region Fields

        /// <summary>
        /// Participant key
        /// </summary>
        private readonly CSRCKey participantKey;

        #endregion

        #region Constructors

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="mediaClient">Media client</param>
        /// <param name="participantKey">
        /// The participant key.
        /// </param>
        public MediaClientGetLastFrameForParticipantCommand(IMediaClient mediaClient, CSRCKey participantKey)
            : base(mediaClient)
        {
            // The key is stored as given.
            this.participantKey = participantKey;
        }

        #endregion

        #region Command Overrides
        /// <summary>
        /// Actual command execution call performing the command sequence.
        /// </summary>
        public override async Task<IResult<VideoFrameData>> InvokeAsync()
        {
            this.AssertMediaClient();
            this.AssertIsInvoked();

            VideoFrameData videoFrameData;
            try
            {
                // Mark command invoked
                this.SetInvoked();

                // Get the video frame
                videoFrameData = await this.GetMediaClient().VideoFrameCacheManager.GetLastFrameForParticipantAsync(this.participantKey).ConfigureAwait(false);

                // A null frame from the cache still yields a successful result.
                SetResult(new Result<VideoFrameData>(videoFrameData));
            }
            catch (Exception ex)
            {
                // The exception's message becomes the failure text.
                this.SetResult(ex);
            }

            return await this.TaskCompletionSource.Task.ConfigureAwait(false);
        }
        #endregion
    }
}
