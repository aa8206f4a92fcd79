using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The resume content share command.
    /// </summary>
    public sealed class MediaClientResumeContentShareCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientResumeContentShareCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        public MediaClientResumeContentShareCommand(IMediaClient mediaClient) : base(mediaClient)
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
                await GetMediaClient().ContentShareManager.ResumeContentShareAsync().ConfigureAwait(false);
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
            // The exception is passed on next to this fixed message when resuming fails.
            var errorMessage = success ? string.Empty : "Failed to resume content sharing";
            SetResult(new Result(success, errorMessage, error));
        }

        #endregion
    }
}
