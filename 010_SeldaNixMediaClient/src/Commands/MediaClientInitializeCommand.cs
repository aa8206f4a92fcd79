/*
 * Runs a media client initialize as a command: it subscribes to InitializedEvent, passes the
 * settings to InitializeAsync, and takes the command's result from the event. A throw from
 * subscribing or from InitializeAsync is caught, undoes the subscription and fails the command
 * with a fixed message.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
#pragma warning disable CS1591
    public sealed class MediaClientInitializeCommand : MediaClientAsyncCommand
    {
        private readonly MediaClientInitializationSettings mediaClientInitializationSettings;

        public MediaClientInitializeCommand(IMediaClient mediaClient, MediaClientInitializationSettings settings)
            : base(mediaClient)
        {
            // A null settings argument is accepted and stored as null; otherwise InitializeAsync
            // receives the DeepCopy result, not the caller's object.
            mediaClientInitializationSettings = settings?.DeepCopy();
        }

        public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();

                // Subscribing before the call lets the handler see an InitializedEvent raised
                // while InitializeAsync is still running.
                SubscribeToEvents();

                await GetMediaClient().InitializeAsync(mediaClientInitializationSettings).ConfigureAwait(false);
            }
            catch (Exception e)
            {
	            UnsubscribeFromEvents();
                SetResult(new Result(false, "Failed to initialize media client", e));
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        protected override void OnSubscribeToEvents(IMediaClient mediaClient)
        {
	        if (null == mediaClient)
	        {
		        throw new ArgumentNullException(nameof(mediaClient), "Media client argument is required!");
			}

			mediaClient.InitializedEvent += OnMediaClientInitializedEvent;
        }

        protected override void OnUnsubscribeFromEvents(IMediaClient mediaClient)
        {
	        if (null != mediaClient)
	        {
		        mediaClient.InitializedEvent -= OnMediaClientInitializedEvent;
			}
        }

        private void OnMediaClientInitializedEvent(object sender, MediaClientInitializedEventArgs e)
        {
            UnsubscribeFromEvents();

            // The event's result is passed through unchanged, message included.
            SetResult(e.Result);
        }
    }
#pragma warning restore CS1591
}
