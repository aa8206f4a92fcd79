/*
 * Releases the collaboration token through ContentShareManager and reports a plain Result with no
 * value.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientReleaseCollaborationTokenCommand : MediaClientAsyncCommand
    {
        public MediaClientReleaseCollaborationTokenCommand(IMediaClient mediaClient) 
            : base(mediaClient)
        {
        }

        public override async Task<IResult> InvokeAsync()
        {
            // These checks run before the try, so their exceptions reach the caller directly.
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                await GetMediaClient().ContentShareManager.ReleaseCollaborationTokenAsync().ConfigureAwait(continueOnCapturedContext: false);
                SetResult(success: true);
            }
            catch (Exception ex)
            {
                SetResult(success: false, error: ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Builds the Result directly. Success gives an empty message. Failure gives "Failed to
        /// release collaboration token" together with the caught exception.
        /// </summary>
        private void SetResult(bool success, Exception error)
        {
            string description = success ? string.Empty : "Failed to release collaboration token";
            SetResult(new Result(success: success, message: description, exception: error));
        }
    }
}
