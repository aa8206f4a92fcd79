/*
 * Clears the video frame cache through the media client's VideoFrameCacheManager. Success or any
 * caught exception is recorded through the base SetResult overloads, and the caller gets the
 * result awaited from TaskCompletionSource.Task.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientClearVideoFrameCacheCommand : MediaClientAsyncCommand
    {
        public MediaClientClearVideoFrameCacheCommand(IMediaClient mediaClient) 
            : base(mediaClient)
        {
        }

        public override async Task<IResult> InvokeAsync()
        {
            // AssertMediaClient and AssertIsInvoked run outside the try, so their exceptions reach
            // the caller instead of becoming a failed result.
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                await GetMediaClient().VideoFrameCacheManager.ClearVideoFrameCacheAsync().ConfigureAwait(continueOnCapturedContext: false);
                SetResult(success: true);
            }
            catch (Exception ex)
            {
                // Any exception from inside the try, including one from GetMediaClient if the
                // client has been collected meanwhile, is turned into a result rather than
                // rethrown.
                SetResult(ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
