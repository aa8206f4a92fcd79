/*
 * Mutes or unmutes local video and completes with the mute state reported by the client's
 * LocalVideoEvent, not by the MuteVideoAsync call. The handler subscribed before the call sets the
 * result; a throwing call unsubscribes and fails it instead.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public class MediaClientToggleVideoMuteCommand : MediaClientAsyncCommand<bool>
    {
        public bool Value { get; }

		public MediaClientToggleVideoMuteCommand(IMediaClient mediaClient, bool value) : base(mediaClient)
		{
			Value = value;
		}

		public override async Task<IResult<bool>> InvokeAsync()
		{
			AssertMediaClient();
			AssertIsInvoked();

			try
			{
				SetInvoked();
				SubscribeToEvents();
				// Nothing is set after this await, so the returned task completes only once
				// LocalVideoEvent fires or the call throws.
				await GetMediaClient().MuteVideoAsync(Value).ConfigureAwait(false);
			}
			catch (Exception error)
			{
				UnsubscribeFromEvents();
                // Value true is a mute request, so its failure reads "Failed to mute video".
                var errorMessage = Value ? "Failed to mute video" : "Failed to unmute video";
                SetResult(false, errorMessage, error);
            }

			return await TaskCompletionSource.Task.ConfigureAwait(false);
		}

		protected override void OnSubscribeToEvents(IMediaClient mediaClient)
		{
			// Validate the argument ...
			if (mediaClient == null)
			{
				throw new ArgumentNullException(nameof(mediaClient), "Media client argument is required!");
			}
			mediaClient.LocalVideoEvent += this.OnMediaClientLocalVideoEvent;
		}

		protected override void OnUnsubscribeFromEvents(IMediaClient mediaClient)
		{
			if (mediaClient != null)
			{
				mediaClient.LocalVideoEvent -= this.OnMediaClientLocalVideoEvent;
			}
		}


		private void OnMediaClientLocalVideoEvent(object sender, LocalVideoEventArgs e)
		{
			UnsubscribeFromEvents();
            SetResult(e);
        }

        private void SetResult(LocalVideoEventArgs e)
        {
            // Success is always true here, and the value is the event's IsMuted, which is not
            // compared with Value.
            SetResult(new Result<bool>(true, string.Empty, e.IsMuted));
        }

    }
}
