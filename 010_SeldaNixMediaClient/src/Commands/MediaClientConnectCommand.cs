/*
 * Runs one media session connect as an awaitable command: it subscribes to the client's connected
 * event, awaits ConnectAsync, and completes with a result that joins the event's success, message
 * and exception with the session ConnectAsync returned. The event and the returned session can
 * arrive in either order, so both paths share connectReturned, mediaSession and
 * pendingConnectedEvent under connectSync, and whichever side finds the other already present
 * calls SetResult.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
#pragma warning disable CS1591
	public sealed class MediaClientConnectCommand : MediaClientAsyncCommand<IMediaSession>
	{
		private readonly MediaSessionConnectSettings mediaSessionConnectSettings;
		private IMediaSession mediaSession;
		private readonly object connectSync = new object();
		private bool connectReturned;
		/// <summary>
		/// Holds the connected event when it arrives before ConnectAsync returns; InvokeAsync reads
		/// it after the await.
		/// </summary>
		private MediaSessionConnectedEventArgs pendingConnectedEvent;

		public MediaClientConnectCommand(IMediaClient mediaClient, MediaSessionConnectSettings settings)
			: base(mediaClient)
		{
			mediaSessionConnectSettings = settings?.DeepCopy();
		}

		public override async Task<IResult<IMediaSession>> InvokeAsync()
		{
			AssertMediaClient();
			AssertIsInvoked();

			try
			{
				SetInvoked();

				SubscribeToEvents();

				var session = await GetMediaClient().ConnectAsync(mediaSessionConnectSettings).ConfigureAwait(false);
				MediaSessionConnectedEventArgs pending;
				// Publishing the session and reading the pending event in one lock covers both
				// orders: an event arriving just after this block sees connectReturned true and
				// reports the session itself, while one that arrived earlier is picked up here.
				lock (connectSync)
				{
					mediaSession = session;
					connectReturned = true;
					pending = pendingConnectedEvent;
				}
				if (null != pending)
				{
					SetResult(new Result<IMediaSession>(pending.Result.Success, pending.Result.Message, pending.Result.Exception, session));
				}
			}
			catch(Exception e)
			{
				mediaSession = null;
				UnsubscribeFromEvents();
				SetResult(new Result<IMediaSession>(false, "Failed to connect media session", e, null));
			}

			return await TaskCompletionSource.Task.ConfigureAwait(false);
		}

		protected override void OnSubscribeToEvents(IMediaClient mediaClient)
		{
			if (null == mediaClient)
			{
				throw new ArgumentNullException(nameof(mediaClient), "Media client argument is required!");
			}

			mediaClient.ConnectedEvent += OnMediaClientConnectedEvent;
		}

		protected override void OnUnsubscribeFromEvents(IMediaClient mediaClient)
		{
			if (null != mediaClient)
			{
				mediaClient.ConnectedEvent -= OnMediaClientConnectedEvent;
			}
		}

		private void OnMediaClientConnectedEvent(object sender, MediaSessionConnectedEventArgs e)
		{
			UnsubscribeFromEvents();
			// If the event fires before ConnectAsync returns, the result is set once the session is known.
			IMediaSession session;
			lock (connectSync)
			{
				if (!connectReturned)
				{
					pendingConnectedEvent = e;
					return;
				}
				session = mediaSession;
			}
			SetResult(new Result<IMediaSession>(e.Result.Success, e.Result.Message, e.Result.Exception, session));
		}
	}
#pragma warning restore CS1591
}
