/*
 * Runs a media client disconnect as a command that takes its result from DisconnectedEvent rather
 * than from DisconnectAsync itself. The handler attached before the call detaches itself on first
 * delivery and turns the event's success, exception and disconnect info into the result; if
 * DisconnectAsync throws, the catch detaches it and fails the command with no disconnect info.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
#pragma warning disable CS1591
    public sealed class MediaClientDisconnectCommand : MediaClientAsyncCommand<MediaSessionDisconnectInfo>
    {
		public MediaClientDisconnectCommand(IMediaClient mediaClient)
			: base(mediaClient)
		{
		}

        public override async Task<IResult<MediaSessionDisconnectInfo>> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

			try
            {
                SetInvoked();

				SubscribeToEvents();

                // A normal return sets no result here; the result comes from
                // OnMediaClientDisconnectedEvent.
                await GetMediaClient().DisconnectAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                UnsubscribeFromEvents();
                SetResult(false, e);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

		protected override void OnSubscribeToEvents(IMediaClient mediaClient)
		{
			if (null == mediaClient)
			{
				throw new ArgumentNullException(nameof(mediaClient), "Media client argument is required!");
			}

			mediaClient.DisconnectedEvent += OnMediaClientDisconnectedEvent;
		}

		protected override void OnUnsubscribeFromEvents(IMediaClient mediaClient)
		{
			if (null != mediaClient)
			{
				mediaClient.DisconnectedEvent -= OnMediaClientDisconnectedEvent;
			}
		}

		private void OnMediaClientDisconnectedEvent(object sender, MediaSessionDisconnectedEventArgs e)
		{
			UnsubscribeFromEvents();
			SetResult(e);
		}

		private void SetResult(MediaSessionDisconnectedEventArgs e)
		{
			// The event's own message is dropped and rebuilt from the success flag, and a null
			// DisconnectInfo stays null through the ?. call.
			SetResult(e.Result.Success, e.Result.Exception, e.DisconnectInfo?.DeepCopy());
		}

		private void SetResult(bool success, Exception error, MediaSessionDisconnectInfo disconnectInfo = null)
		{
			string message = success ? string.Empty : "Failed to disconnect media client";
			SetResult(new Result<MediaSessionDisconnectInfo>(success, message, error, disconnectInfo));
		}
	}
#pragma warning restore CS1591
}
