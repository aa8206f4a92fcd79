/*
 * Fetches the display device set from the client's ContentShareManager and wraps it in
 * Result<DisplayDeviceSet>. Both success and failure go through the private SetResult pair. That
 * pair adds a failure message and replaces a null value with a newly constructed DisplayDeviceSet.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientGetDisplayDevicesCommand : MediaClientAsyncCommand<DisplayDeviceSet>
    {
        public MediaClientGetDisplayDevicesCommand(IMediaClient mediaClient)
            : base(mediaClient)
        {
        }

        public override async Task<IResult<DisplayDeviceSet>> InvokeAsync()
        {
            // These checks run before the try, so their exceptions propagate to the caller.
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                DisplayDeviceSet result = await GetMediaClient().ContentShareManager.GetDisplayDevicesAsync().ConfigureAwait(continueOnCapturedContext: false);
                SetResult(result);
            }
            catch (Exception ex)
            {
                SetResult(success: false, error: ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Success path: no error, and the returned set is passed on as the value.
        /// </summary>
        private void SetResult(DisplayDeviceSet displayDeviceCollection)
        {
            SetResult(success: true, error: null, displayDeviceCollection); 
        }

        /// <summary>
        /// For example, if GetDisplayDevicesAsync throws, the result has success false, the message
        /// "Failed to get display devices", the exception, and a new DisplayDeviceSet as its value.
        /// A null set from a successful call is also replaced the same way.
        /// </summary>
        private void SetResult(bool success, Exception error, DisplayDeviceSet displayDeviceCollection = null)
        {
            string description = !success ? "Failed to get display devices" : string.Empty;
            SetResult(new Result<DisplayDeviceSet>(success: success, message: description, exception: error, value: displayDeviceCollection ?? new DisplayDeviceSet()));
        }
    }
}
