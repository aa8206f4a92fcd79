/*
 * Enables or disables the local video preview as a command whose result is set right after
 * ToggleVideoPreviewAsync completes or throws, with no event subscription.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
#pragma warning disable CS1591
    public class MediaClientToggleVideoPreviewCommand : MediaClientAsyncCommand
    {
        public bool Value { get; }

        public MediaClientToggleVideoPreviewCommand(IMediaClient mediaClient, bool value)
            : base(mediaClient)
        {
            Value = value;
        }

        public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();

                await GetMediaClient().ToggleVideoPreviewAsync(Value).ConfigureAwait(false);

                SetResult(true);
			}
            catch (Exception e)
            {
                // The message follows the requested direction: Value true reports an enable
                // failure, false a disable failure, and the caught exception is kept.
                string errorMessage = Value ? "Failed to enable local video preview" : "Failed to disable local video preview";
                SetResult(false, errorMessage, e);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }
    }
#pragma warning restore CS1591
}
