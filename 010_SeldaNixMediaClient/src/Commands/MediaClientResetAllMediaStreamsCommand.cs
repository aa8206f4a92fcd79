/*
 * Resets every media stream through MediaStreamManager.ResetAllStreamsAsync and reports a plain
 * Result with no value.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientResetAllMediaStreamsCommand : MediaClientAsyncCommand
    {
        public MediaClientResetAllMediaStreamsCommand(IMediaClient mediaClient) 
            : base(mediaClient)
        {
        }

        public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            // Both checks precede the try, so their exceptions are not turned into a result.
            AssertIsInvoked();

            try
            {
                SetInvoked();
                await GetMediaClient().MediaStreamManager.ResetAllStreamsAsync().ConfigureAwait(continueOnCapturedContext: false);
                SetResult(success: true);
            }
            catch (Exception ex)
            {
                SetResult(success: false, error: ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Success gives an empty message. Failure gives "Failed to reset all media streams" plus
        /// the exception that ResetAllStreamsAsync or GetMediaClient threw.
        /// </summary>
        private void SetResult(bool success, Exception error)
        {
            string description = success ? string.Empty : "Failed to reset all media streams";
            SetResult(new Result(success: success, message: description, exception: error));
        }
    }
}
