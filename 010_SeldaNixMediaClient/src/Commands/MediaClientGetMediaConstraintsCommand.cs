/*
 * Asks the media client for the MediaConstraints of the architecture chosen at construction and
 * returns them wrapped in Result<MediaConstraints>.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientGetMediaConstraintsCommand : MediaClientAsyncCommand<MediaConstraints>
    {
        /// <summary>
        /// Fixed when the command is built, so each instance queries exactly one architecture.
        /// </summary>
        private readonly MediaArchitectureType mediaArchitecture;

        public MediaClientGetMediaConstraintsCommand(IMediaClient mediaClient, MediaArchitectureType mediaArchitecture)
            : base(mediaClient)
        {
            this.mediaArchitecture = mediaArchitecture;
        }

        public override async Task<IResult<MediaConstraints>> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                MediaConstraints mediaConstraints = await GetMediaClient().GetMediaConstraintsAsync(mediaArchitecture).ConfigureAwait(continueOnCapturedContext: false);
                SetResult(mediaConstraints);
            }
            catch (Exception ex)
            {
                // Failures go to the base SetResult(Exception) overload, so this command adds no
                // message of its own.
                SetResult(ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Uses the value-only Result constructor; a null from the client is passed through
        /// unchanged.
        /// </summary>
        private void SetResult(MediaConstraints mediaConstraints)
        {
            SetResult(new Result<MediaConstraints>(mediaConstraints));
        }
    }
}
