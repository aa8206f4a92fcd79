/*
 * Fetches the media device list from the client's device manager as a one-shot command. The
 * invocation checks run first, the call's outcome is written into the shared TaskCompletionSource
 * by the private SetResult overloads, and InvokeAsync returns by awaiting that task. On any
 * exception the result fails with a fixed message and the exception, and the value is never null
 * because a missing collection is replaced by an empty one.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The get media devices command.
    /// </summary>
    public sealed class MediaClientGetMediaDevicesCommand : MediaClientAsyncCommand<MediaDeviceCollection>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientGetMediaDevicesCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        public MediaClientGetMediaDevicesCommand(IMediaClient mediaClient) : base(mediaClient)
        {
        }

        /// <summary>
        /// Invokes this instance.
        /// </summary>
        /// <returns>The invoked outcome.</returns>
        public override async Task<IResult<MediaDeviceCollection>> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                var result = await GetMediaClient().DeviceManager.GetMediaDevicesAsync().ConfigureAwait(false);
                SetResult(result);
            }
            catch (Exception error)
            {
                SetResult(false, error);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Private Instance Methods

        private void SetResult(MediaDeviceCollection mediaDeviceCollection)
        {
            SetResult(true, null, mediaDeviceCollection);
        }

        private void SetResult(bool success, Exception error, MediaDeviceCollection mediaDeviceCollection = null)
        {
            var errorMessage = !success ? "Failed to get media devices" : string.Empty;
            // Both success and failure carry a collection: null, as passed on the failure path,
            // becomes an empty MediaDeviceCollection, so callers can read the value without a null
            // check.
            SetResult(new Result<MediaDeviceCollection>(success, errorMessage, error, mediaDeviceCollection ?? new MediaDeviceCollection()));
        }

        #endregion
    }
}
