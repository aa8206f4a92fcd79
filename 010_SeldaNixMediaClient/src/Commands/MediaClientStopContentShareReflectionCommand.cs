using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The stop content share reflection command.
    /// </summary>
    public sealed class MediaClientStopContentShareReflectionCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientStopContentShareReflectionCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        public MediaClientStopContentShareReflectionCommand(IMediaClient mediaClient) : base(mediaClient)
        {
        }

        /// <summary>
        /// Invokes this instance.
        /// </summary>
        /// <returns>The invoked outcome.</returns>
        public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                // This command has no event wiring, so finishing the await alone decides the
                // outcome.
                await GetMediaClient().ContentShareManager.StopContentShareReflectionAsync().ConfigureAwait(false);
                SetResult(true);
            }
            catch (Exception error)
            {
                SetResult(false, error);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Private Instance Methods

        private void SetResult(bool success, Exception error)
        {
            // On failure the original exception is kept next to this fixed message.
            var errorMessage = success ? string.Empty : "Failed to stop content share reflection";
            SetResult(new Result(success, errorMessage, error));
        }

        #endregion
    }
}
