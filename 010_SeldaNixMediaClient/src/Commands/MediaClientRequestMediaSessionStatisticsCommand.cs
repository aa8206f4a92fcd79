using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The request media session statistics command.
    /// </summary>
    public sealed class MediaClientRequestMediaSessionStatisticsCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientRequestMediaSessionStatisticsCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        public MediaClientRequestMediaSessionStatisticsCommand(IMediaClient mediaClient) : base(mediaClient)
        {
        }

        /// <summary>
        /// Invokes this instance.
        /// </summary>
        /// <returns>The invoked outcome.</returns>
        public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                // The statistics are not returned here; the command only reports whether the
                // request was made.
                await GetMediaClient().DiagnosticsManager.RequestMediaSessionStatisticsAsync().ConfigureAwait(false);
                SetResult(true);
            }
            catch (Exception error)
            {
                SetResult(false, error);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Private Instance Methods

        private void SetResult(bool success, Exception error)
        {
            // The error text is empty when the call succeeds.
            var errorMessage = success ? string.Empty : "Failed to request media session statistics";
            SetResult(new Result(success, errorMessage, error));
        }

        #endregion
    }
}
