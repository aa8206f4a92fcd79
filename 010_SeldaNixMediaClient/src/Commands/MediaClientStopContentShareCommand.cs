/*
 * Stops content sharing and reports the outcome through the content share manager's
 * ContentShareEvent rather than through the stop call itself. InvokeAsync subscribes to the event,
 * awaits StopContentShareAsync and then waits on the shared TaskCompletionSource, which only the
 * event handler completes on the normal path; a throwing call unsubscribes and completes it as a
 * failure instead.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The stop content share command.
    /// </summary>
    public sealed class MediaClientStopContentShareCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientStopContentShareCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        public MediaClientStopContentShareCommand(IMediaClient mediaClient) : base(mediaClient)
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
                // Subscribing before the stop call means an event raised while the call is still
                // running is not missed.
                SubscribeToEvents();
                // No result is set after this await: if no ContentShareEvent arrives, the task
                // awaited below stays pending.
                await GetMediaClient().ContentShareManager.StopContentShareAsync().ConfigureAwait(false);
            }
            catch (Exception error)
            {
                // Unsubscribing first keeps a later event from trying to complete the task a
                // second time.
                UnsubscribeFromEvents();
                SetResult(false, error);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Protected Instance Methods

        protected override void OnSubscribeToEvents(IMediaClient mediaClient)
        {
            if (mediaClient == null)
            {
                throw new ArgumentNullException(nameof(mediaClient), "Media client argument is required!");
            }

            mediaClient.ContentShareManager.ContentShareEvent += OnMediaClientContentShareEvent;
        }

        protected override void OnUnsubscribeFromEvents(IMediaClient mediaClient)
        {
            if (mediaClient != null)
            {
                mediaClient.ContentShareManager.ContentShareEvent -= OnMediaClientContentShareEvent;
            }
        }

        #endregion

        #region Private Instance Methods

        /// <summary>
        /// Success is false when the event carries an error, and the error is passed on with the
        /// result.
        /// </summary>
        private void OnMediaClientContentShareEvent(object sender, ContentShareEventArgs e)
        {
            // The handler detaches itself first so only the first event it receives completes the
            // command.
            UnsubscribeFromEvents();
            SetResult(e.Error == null, e.Error);
        }

        private void SetResult(bool success, Exception error)
        {
            var errorMessage = success ? string.Empty : "Failed to stop content sharing";

            SetResult(new Result(success, errorMessage, error));
        }

        #endregion
    }
}
