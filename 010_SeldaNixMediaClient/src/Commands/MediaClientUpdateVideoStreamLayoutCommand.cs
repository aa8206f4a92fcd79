/*
 * Sends VideoStreamLayoutSettings to the media client. It subscribes to client events before the
 * update and unsubscribes when the update fails.
 */
using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientUpdateVideoStreamLayoutCommand : MediaClientAsyncCommand
    {
        public VideoStreamLayoutSettings Settings { get; }

        public MediaClientUpdateVideoStreamLayoutCommand(IMediaClient mediaClient, VideoStreamLayoutSettings settings)
            : base(mediaClient)
        {
            Settings = settings;
        }

        public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();

                // Subscribing inside the try means an unavailable client here is caught and
                // reported as a failed result rather than thrown.
                SubscribeToEvents();
                await GetMediaClient().UpdateVideoStreamLayoutSettingsAsync(Settings).ConfigureAwait(continueOnCapturedContext: false);
                SetResult(success: true);
            }
            catch (Exception ex)
            {
                // UnsubscribeFromEvents returns quietly for an expired client, so this cleanup
                // does not raise a second error inside the catch.
                UnsubscribeFromEvents();
                SetResult(success: false, error: ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }
        
        private void SetResult(bool success, Exception error)
        {
            string description = !success ? "Failed to update video stream layout settings" : string.Empty;
            // The value is always false, so the outcome is carried only by the success flag and
            // the "Failed to update video stream layout settings" message.
            SetResult(new Result<bool>(success: success, message: description, exception: error, value: false));
        }
    }
}
