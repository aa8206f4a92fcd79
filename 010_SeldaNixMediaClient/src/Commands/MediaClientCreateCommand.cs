using System;
using System.Threading.Tasks;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The create command.
    /// </summary>
    public sealed class MediaClientCreateCommand : CommandBase
    {
        private readonly TaskCompletionSource<IResult<IMediaClient>> taskCompletionSource;

        private readonly MediaClientSettings mediaClientSettings;
        private readonly ILoggerFacade loggerFacade;

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientCreateCommand"/> class.
        /// </summary>
        /// <param name="mediaClientSettings">The media client settings.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        public MediaClientCreateCommand(MediaClientSettings mediaClientSettings, ILoggerFacade loggerFacade)
        {
            // Validate the arguments ...
            if (mediaClientSettings == null)
            {
                throw new ArgumentNullException(nameof(mediaClientSettings), "Media client settings argument is required!");
            }

            // Copy the arguments
            // This is required to prevent hard to track changes !!!
            this.mediaClientSettings = mediaClientSettings.DeepCopy();
            // The logger is stored without a null check and passed to the factory as given.
            this.loggerFacade = loggerFacade;

            // Each instance owns its completion source, so the command can be invoked only once.
            taskCompletionSource = new TaskCompletionSource<IResult<IMediaClient>>();
        }

        /// <summary>
        /// Invokes the asynchronous.
        /// </summary>
        /// <returns>
        /// The invoked outcome.
        /// </returns>
        public async Task<IResult<IMediaClient>> InvokeAsync()
        {
            // There is no media client guard here, since this command creates the client.
            AssertIsInvoked();

            try
            {
                SetInvoked();
                // There is no ConfigureAwait(false) here, so the continuation resumes on the
                // captured context.
                var mediaClient = await MediaClientFactory.CreateAsync(mediaClientSettings, loggerFacade);
                SetResult(mediaClient);
            }
            catch (Exception error)
            {
                SetResult("Failed to create media client", error);
            }

            return await taskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Private Instance Methods

        private void SetResult(IMediaClient mediaClient)
        {
            taskCompletionSource.SetResult(new Result<IMediaClient>(true, string.Empty, mediaClient));
        }

        private void SetResult(string errorMessage, Exception error)
        {
            // On failure the payload is null, so callers must check success before using the
            // client.
            taskCompletionSource.SetResult(new Result<IMediaClient>(false, errorMessage, error, null));
        }

        #endregion
    }
}
