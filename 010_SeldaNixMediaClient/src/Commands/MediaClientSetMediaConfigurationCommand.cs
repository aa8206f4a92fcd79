/*
 * Applies MediaConfigSettings through the media client and returns the boolean the client reports
 * in Result<bool>.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientSetMediaConfigurationCommand : MediaClientAsyncCommand<bool>
    {
        private readonly MediaConfigSettings mediaConfigSettings;

        public MediaClientSetMediaConfigurationCommand(IMediaClient mediaClient, MediaConfigSettings mediaConfigSettings)
            : base(mediaClient)
        {
            this.mediaConfigSettings = mediaConfigSettings;
        }

        public override async Task<IResult<bool>> InvokeAsync()
        {
            AssertMediaClient();
            // These checks run before the try, so their exceptions reach the caller instead of a
            // result.
            AssertIsInvoked();

            try
            {
                SetInvoked();
                bool result = await GetMediaClient().SetMediaConfigurationAsync(mediaConfigSettings).ConfigureAwait(continueOnCapturedContext: false);
                // The boolean from SetMediaConfigurationAsync becomes the value through the
                // value-only Result constructor. Exceptions instead go to the base
                // SetResult(Exception).
                SetResult(new Result<bool>(result));
            }
            catch (Exception ex)
            {
                SetResult(ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
