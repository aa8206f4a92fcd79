using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The start content share reflection command.
    /// </summary>
    public sealed class MediaClientStartContentShareReflectionCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientStartContentShareReflectionCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        public MediaClientStartContentShareReflectionCommand(IMediaClient mediaClient) : base(mediaClient)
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
                // Success is reported once this call returns, with no confirming event.
                await GetMediaClient().ContentShareManager.StartContentShareReflectionAsync().ConfigureAwait(false);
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
            // The message is set only on failure and is empty otherwise.
            var errorMessage = success ? string.Empty : "Failed to start content share reflection";
            SetResult(new Result(success, errorMessage, error));
        }

        #endregion
    }
}
