/*
 * Looks up one stream by key in MediaStreamManager and resets it. A missing stream is not an
 * exception from the manager; it is turned into a MediaStreamNotFoundException. That exception and
 * any thrown one are kept in a single local error, which the finally block reports as a failed
 * result.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientResetMediaStreamCommand : MediaClientAsyncCommand
    {
        public MediaStreamKey MediaStreamKey { get; }

        public MediaClientResetMediaStreamCommand(IMediaClient mediaClient, MediaStreamKey mediaStreamKey) 
            : base(mediaClient)
        {
            // Keys for which IsValid returns false are rejected at construction, so InvokeAsync
            // never runs with one.
            if (!mediaStreamKey.IsValid())
            {
                throw new ArgumentException("Media stream key argument is invalid!", nameof(mediaStreamKey));
            }

            MediaStreamKey = mediaStreamKey;
        }

        public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            // Stays null on success; if it is non-null after the try, exactly one failure result
            // is set.
            Exception error = null;
            try
            {
                SetInvoked();
                IMediaStream mediaStream = await GetMediaClient().MediaStreamManager.FindStreamAsync(MediaStreamKey);
                if (mediaStream != null)
                {
                    await mediaStream.ResetStreamAsync().ConfigureAwait(continueOnCapturedContext: false);
                    SetResult(success: true);
                }
                else
                {
                    // Stored rather than thrown, so that the finally block reports it the same way
                    // as a caught exception.
                    error = new MediaStreamNotFoundException(MediaStreamKey, "Media stream not found");
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            finally
            {
                // Success has already been recorded inside the try, so only the error case is
                // handled here.
                if (error != null)
                {
                    SetResult(success: false, error: error);
                }
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }

        private void SetResult(bool success, Exception error)
        {
            string description = !success ? "Failed to reset media stream" : string.Empty;
            // The value is false in both cases, so the outcome must be read from the success flag
            // and not from the value.
            SetResult(new Result<bool>(success: success, message: description, exception: error, value: false));
        }
    }
}
