/*
 * Sends new VideoFrameCacheSettings to the client's VideoFrameCacheManager and reports a plain
 * result. Exceptions become a failed result through the base SetResult(Exception) overload.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientUpdateVideoFrameCacheSettingsCommand : MediaClientAsyncCommand
    {
        private readonly VideoFrameCacheSettings videoFrameCacheSettings;

        public MediaClientUpdateVideoFrameCacheSettingsCommand(IMediaClient mediaClient, VideoFrameCacheSettings videoFrameCacheSettings) 
            : base(mediaClient)
        {
            // Stored as given and only used when InvokeAsync runs.
            this.videoFrameCacheSettings = videoFrameCacheSettings;
        }

        public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            // These checks are outside the try, so their exceptions propagate to the caller.
            AssertIsInvoked();

            try
            {
                SetInvoked();
                // Success is recorded only after the update task completes without throwing.
                await GetMediaClient().VideoFrameCacheManager.UpdateVideoFrameCacheSettingsAsync(videoFrameCacheSettings).ConfigureAwait(continueOnCapturedContext: false);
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
