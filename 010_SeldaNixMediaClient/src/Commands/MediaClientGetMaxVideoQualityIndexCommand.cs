/*
 * Reads the maximum video quality index from the media client and returns it in
 * Result<VideoQualityIndex>. When the call throws, a failure message is attached.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientGetMaxVideoQualityIndexCommand : MediaClientAsyncCommand<VideoQualityIndex>
    {
        public MediaClientGetMaxVideoQualityIndexCommand(IMediaClient mediaClient)
            : base(mediaClient)
        {
        }

        public override async Task<IResult<VideoQualityIndex>> InvokeAsync()
        {
            // These checks run outside the try, so their exceptions propagate rather than becoming
            // a result.
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                VideoQualityIndex result = await GetMediaClient().GetMaxVideoQualityIndexAsync().ConfigureAwait(continueOnCapturedContext: false);
                SetResult(result);
            }
            catch (Exception ex)
            {
                SetResult(success: false, error: ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Success path: no error, and the index is passed on as the value.
        /// </summary>
        private void SetResult(VideoQualityIndex videoQualityIndex)
        {
            SetResult(success: true, error: null, videoQualityIndex);
        }

        /// <summary>
        /// On failure the value is default(VideoQualityIndex). The value alone cannot tell a
        /// failure from a real index equal to that default, so callers must check success first. A
        /// failed result carries "Failed to get max video quality index" and the exception.
        /// </summary>
        private void SetResult(bool success, Exception error, VideoQualityIndex videoQualityIndex = default(VideoQualityIndex))
        {
            string description = !success ? "Failed to get max video quality index" : string.Empty;
            SetResult(new Result<VideoQualityIndex>(success: success, message: description, exception: error, value: videoQualityIndex));
        }
    }
}
