using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The stop audio content share command.
    /// </summary>
    public sealed class MediaClientStopAudioContentShareCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientStopAudioContentShareCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        public MediaClientStopAudioContentShareCommand(IMediaClient mediaClient) : base(mediaClient)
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
                // No events are subscribed, so the result depends only on whether this call
                // throws.
                await GetMediaClient().ContentShareManager.StopAudioContentShareAsync().ConfigureAwait(false);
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
            // The error message stays empty on success, so callers should test the success flag
            // and not the message.
            var errorMessage = success ? string.Empty : "Failed to stop audio content share";
            SetResult(new Result(success, errorMessage, error));
        }

        #endregion
    }
}
