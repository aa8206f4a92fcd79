/*
 * Revokes the collaboration token through ContentShareManager and returns the reported boolean in
 * Result<bool>. It also overrides the event hooks to attach a handler to
 * CollaborationTokenRevokeCompletedEvent. When that event fires, the handler detaches itself and
 * sets a result of true, which is a second path to a result besides the awaited call.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientRevokeCollaborationTokenCommand : MediaClientAsyncCommand<bool>
    {
        public MediaClientRevokeCollaborationTokenCommand(IMediaClient mediaClient) 
            : base(mediaClient)
        {
        }

        public override async Task<IResult<bool>> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                bool isTokenRevoked = await GetMediaClient().ContentShareManager.RevokeCollaborationTokenAsync().ConfigureAwait(continueOnCapturedContext: false);
                // Success is true whenever the call returns, even if isTokenRevoked is false;
                // whether the token was revoked is carried only in the value.
                SetResult(new Result<bool>(true, string.Empty, null, isTokenRevoked));
            }
            catch (Exception ex)
            {
                // The exception's message becomes the result message, and the value is false.
                SetResult(new Result<bool>(false, ex.Message, ex, false));
            }

            return await TaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Throws on a null client, whereas the unsubscribe hook simply skips a null one.
        /// </summary>
        protected override void OnSubscribeToEvents(IMediaClient mediaClient)
        {
            if (mediaClient == null)
            {
                throw new ArgumentNullException(nameof(mediaClient), "Media client argument is required!");
            }

            mediaClient.ContentShareManager.CollaborationTokenRevokeCompletedEvent += OnCollaborationTokenRevokeCompletedEvent;
        }

        protected override void OnUnsubscribeFromEvents(IMediaClient mediaClient)
        {
            if (mediaClient != null)
            {
                mediaClient.ContentShareManager.CollaborationTokenRevokeCompletedEvent -= OnCollaborationTokenRevokeCompletedEvent;
            }
        }

        /// <summary>
        /// Detaches first, so later events no longer reach this command, and then reports success
        /// through the base SetResult overload that takes a bool.
        /// </summary>
        private void OnCollaborationTokenRevokeCompletedEvent(object sender, CollaborationTokenRevokeCompletedEventArgs e)
        {
            UnsubscribeFromEvents();
            SetResult(true);
        }
    }
}
