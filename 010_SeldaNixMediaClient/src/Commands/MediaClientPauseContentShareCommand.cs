using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The pause content share command.
    /// </summary>
    public sealed class MediaClientPauseContentShareCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientPauseContentShareCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        public MediaClientPauseContentShareCommand(IMediaClient mediaClient) : base(mediaClient)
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
                // Completion of the call alone is reported as success.
                await GetMediaClient().ContentShareManager.PauseContentShareAsync().ConfigureAwait(false);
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
            // The error text is empty when the call succeeds.
            var errorMessage = success ? string.Empty : "Failed to pause content sharing";
            SetResult(new Result(success, errorMessage, error));
        }

        #endregion
    }
}
