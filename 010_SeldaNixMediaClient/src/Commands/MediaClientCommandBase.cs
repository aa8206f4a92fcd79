/*
 * Holds the media client only through a WeakReference, which by itself does not keep the client
 * alive. Derived commands get a throwing accessor, a non-throwing Try variant, and a pair of event
 * hooks. SubscribeToEvents needs a live client and throws without one. UnsubscribeFromEvents
 * returns quietly when the client has expired or is null, so it can be called on cleanup paths
 * without a missing client raising an error.
 */
using System;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public class MediaClientCommandBase : CommandBase
    {
        private readonly WeakReference<IMediaClient> weakMediaClient;

        protected MediaClientCommandBase(IMediaClient mediaClient)
        {
            if (mediaClient == null)
            {
                throw new ArgumentNullException(nameof(mediaClient), "Media client argument is required!");
            }

            weakMediaClient = new WeakReference<IMediaClient>(mediaClient);
        }

        protected void AssertMediaClient()
        {
            GetMediaClient();
        }

        protected IMediaClient GetMediaClient()
        {
            IMediaClient mediaClient;
            // TryGetTarget fails once the client has been garbage-collected, and that case is
            // reported as an expired instance.
            if (!weakMediaClient.TryGetTarget(out mediaClient))
            {
                throw new MediaClientException("Media client instance has expired!");
            }

            if (mediaClient == null)
            {
                throw new MediaClientException("Media client instance is null!");
            }

            return mediaClient;
        }

        /// <summary>
        /// Swallows every exception from GetMediaClient, so a false return means the client was
        /// unavailable and mediaClient is left null.
        /// </summary>
        protected bool TryGetMediaClient(out IMediaClient mediaClient)
        {
            mediaClient = null;
            try
            {
                mediaClient = GetMediaClient();
            }
            catch
            {
                // Ignore
            }

            return mediaClient != null;
        }

        /// <summary>
        /// Throws MediaClientException when the client is unavailable, because there is nothing to
        /// attach handlers to.
        /// </summary>
        protected void SubscribeToEvents()
        {
            IMediaClient mediaClient = GetMediaClient();
            OnSubscribeToEvents(mediaClient);
        }

        protected void UnsubscribeFromEvents()
        {
            if (TryGetMediaClient(out IMediaClient mediaClient))
            {
                UnsubscribeFromEvents(mediaClient);
            }
        }

        /// <summary>
        /// Ignores a null client so that callers passing the result of a failed lookup need no
        /// check of their own.
        /// </summary>
        protected void UnsubscribeFromEvents(IMediaClient mediaClient)
        {
            if (mediaClient == null)
            {
                return;
            }

            OnUnsubscribeFromEvents(mediaClient);
        }

        /// <summary>
        /// Both hooks are empty here, and commands that listen for client events override them.
        /// </summary>
        protected virtual void OnSubscribeToEvents(IMediaClient mediaClient)
        {
        }

        protected virtual void OnUnsubscribeFromEvents(IMediaClient mediaClient)
        {
        }
    }
}
