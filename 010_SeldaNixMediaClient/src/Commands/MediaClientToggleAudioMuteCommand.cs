/*
 * Mutes or unmutes local audio as a command whose bool result is the muted state reported by
 * LocalAudioEvent, not the requested Value. The handler is attached before MuteAudioAsync and
 * detaches itself on first delivery; a throw from the call instead detaches it and fails with a
 * message chosen by Value.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
#pragma warning disable CS1591
    public class MediaClientToggleAudioMuteCommand : MediaClientAsyncCommand<bool>
    {
        /// <summary>
        /// True requests mute and false unmute, matching the error text chosen in the catch block.
        /// </summary>
        public bool Value { get; }

        public MediaClientToggleAudioMuteCommand(IMediaClient mediaClient, bool value)
            : base(mediaClient)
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

                await GetMediaClient().MuteAudioAsync(Value).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                UnsubscribeFromEvents();
                string errorMessage = Value ? "Failed to mute audio" : "Failed to unmute audio";
                SetResult(false, errorMessage, e);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

		protected override void OnSubscribeToEvents(IMediaClient mediaClient)
		{
			if (null == mediaClient)
			{
				throw new ArgumentNullException(nameof(mediaClient), "Media client argument is required!");
			}

			mediaClient.LocalAudioEvent += OnMediaClientLocalAudioEvent;
		}

		protected override void OnUnsubscribeFromEvents(IMediaClient mediaClient)
		{
			if (null != mediaClient)
			{
				mediaClient.LocalAudioEvent -= OnMediaClientLocalAudioEvent;
			}
		}

		private void OnMediaClientLocalAudioEvent(object sender, LocalAudioEventArgs e)
        {
            UnsubscribeFromEvents();

			SetResult(e);
        }

        private void SetResult(LocalAudioEventArgs e)
        {
			// Success is always true here: Value true with the event reporting IsMuted true gives
			// Result(true, "", true), and a state that differs from the request still counts as
			// success.
			SetResult(new Result<bool>(true, string.Empty, e.IsMuted));
		}
    }
#pragma warning restore CS1591
}
