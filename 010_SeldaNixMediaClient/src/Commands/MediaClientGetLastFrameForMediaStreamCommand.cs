/*
 * Asks VideoFrameCacheManager for the last cached frame of the stream named by mediaStreamKey and
 * returns it in Result<VideoFrameData>. Exceptions become a failed result through the base
 * SetResult(Exception) overload.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientGetLastFrameForMediaStreamCommand : MediaClientAsyncCommand<VideoFrameData>
    {
        private readonly MediaStreamKey mediaStreamKey;

        public MediaClientGetLastFrameForMediaStreamCommand(IMediaClient mediaClient, MediaStreamKey mediaStreamKey)
            : base(mediaClient)
        {
            // The key is stored as given and is only used when InvokeAsync runs.
            this.mediaStreamKey = mediaStreamKey;
        }

        public override async Task<IResult<VideoFrameData>> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();

                // The frame is wrapped with the value-only Result constructor, with no null check
                // on what the manager returns.
                VideoFrameData videoFrameData = await GetMediaClient().VideoFrameCacheManager.GetLastFrameForMediaStreamAsync(mediaStreamKey).ConfigureAwait(continueOnCapturedContext: false);
                SetResult(new Result<VideoFrameData>(videoFrameData));
            }
            catch (Exception ex)
            {
                SetResult(ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
