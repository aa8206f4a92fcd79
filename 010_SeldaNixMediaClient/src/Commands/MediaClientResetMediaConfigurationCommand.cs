/*
 * Resets the media configuration through the media client and reports a plain result. Exceptions
 * become a failed result through the base SetResult(Exception) overload.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientResetMediaConfigurationCommand : MediaClientAsyncCommand
    {
        public MediaClientResetMediaConfigurationCommand(IMediaClient mediaClient)
            : base(mediaClient)
        {
        }

        public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            // These checks run outside the try, so they throw to the caller instead of producing a
            // result.
            AssertIsInvoked();

            try
            {
                SetInvoked();
                await GetMediaClient().ResetMediaConfigurationAsync().ConfigureAwait(continueOnCapturedContext: false);
                SetResult(success: true);
            }
            catch (Exception ex)
            {
                SetResult(ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
