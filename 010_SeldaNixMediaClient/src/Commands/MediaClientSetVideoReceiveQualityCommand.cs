using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The set video receive quality command.
    /// </summary>
    public sealed class MediaClientSetVideoReceiveQualityCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Gets the video receive quality.
        /// </summary>
        /// <value>
        /// The video receive quality.
        /// </value>
        public VideoQuality VideoReceiveQuality { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientSetVideoReceiveQualityCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="videoReceiveQuality">The video receive quality.</param>
        public MediaClientSetVideoReceiveQualityCommand(IMediaClient mediaClient, VideoQuality videoReceiveQuality) : base(mediaClient)
        {
            // Stored as given, with no copy taken and no validation, since the value is handed
            // straight to the media client on invoke.
            VideoReceiveQuality = videoReceiveQuality;
        }

        /// <summary>
        /// Invokes this instance.
        /// </summary>
        /// <returns>The invoked outcome.</returns>
        public override async Task<IResult> InvokeAsync()
        {
            // Both guards run before SetInvoked, so a second invoke or a missing client throws to
            // the caller instead of producing a failure result.
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                SubscribeToEvents();
                // Completion of this await is taken as success; the subscription made above is not
                // what completes the task here.
                await GetMediaClient().SetVideoReceiveQualityAsync(VideoReceiveQuality).ConfigureAwait(false);
                // Success is set right after the call returns, so the subscription is still in
                // place when the result is set.
                SetResult(true);
            }
            catch (Exception error)
            {
                UnsubscribeFromEvents();
                SetResult(false, error);
            }

            // The returned task completes when a result has been set, either here in the body or
            // elsewhere.
            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Private Instance Methods

        /// <summary>
        /// The bool payload is always false here, so callers can read only success or failure from
        /// this result.
        /// </summary>
        private void SetResult(bool success, Exception error)
        {
            var errorMessage = !success ? "Failed to set video receive quality" : string.Empty;
            SetResult(new Result<bool>(success, errorMessage, error, false));
        }

        #endregion
    }
}
