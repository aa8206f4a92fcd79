using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The start content share command.
    /// </summary>
    public sealed class MediaClientStartContentShareCommand : MediaClientAsyncCommand<ContentShareInfo>
    {
        #region Instance Data Members

        private readonly ContentShareSettings contentShareSettings;
        private ContentShareInfo contentShareInfo;
        private readonly object shareEventLock = new object();
        private bool contentShareInfoStored;
        private bool shareEventReceived;
        private Exception shareEventError;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientStartContentShareCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="contentShareSettings">The content share settings.</param>
        public MediaClientStartContentShareCommand(IMediaClient mediaClient, ContentShareSettings contentShareSettings)
            : base(mediaClient)
        {
            // Validate the arguments ...
            if (contentShareSettings == null)
            {
                // Unlike the other commands this throws ArgumentException with no parameter name.
                throw new ArgumentException("Content share settings argument is required!");
            }

            // Copy the argument
            // This is required to prevent hard to track changes...
            this.contentShareSettings = contentShareSettings.DeepCopy();
        }

        #endregion

        #region MediaClientAsyncCommand Interface

        /// <summary>
        /// Invokes this instance.
        /// </summary>
        /// <returns>The invoked outcome.</returns>
        public override async Task<IResult<ContentShareInfo>> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                SubscribeToEvents();
                // The share info is stored for the event handler; the result is not set until the
                // share event fires.
                var info = await GetMediaClient().ContentShareManager.StartContentShareAsync(contentShareSettings).ConfigureAwait(false);
                bool completeNow;
                lock (shareEventLock)
                {
                    contentShareInfo = info;
                    contentShareInfoStored = true;
                    completeNow = shareEventReceived;
                }

                if (completeNow)
                {
                    SetResult(shareEventError == null, shareEventError);
                }
            }
            catch (Exception error)
            {
                // Clearing the field means no info left over from the failed call is returned.
                contentShareInfo = null;

                UnsubscribeFromEvents();
                SetResult(false, error);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #endregion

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
        /// This may run before the await above has stored the share info, in which case the result
        /// is set once the info is stored.
        /// </summary>
        private void OnMediaClientContentShareEvent(object sender, ContentShareEventArgs e)
        {
            UnsubscribeFromEvents();
            lock (shareEventLock)
            {
                shareEventReceived = true;
                shareEventError = e.Error;
                if (!contentShareInfoStored)
                {
                    return;
                }
            }

            // Success is reported only when the event carries no error.
            SetResult(e.Error == null, e.Error);
        }

        private void SetResult(bool success, Exception error)
        {
            var errorMessage = success ? string.Empty : "Failed to start content sharing";
            // The payload is whatever is in the field when the result is set.
            SetResult(new Result<ContentShareInfo>(success, errorMessage, error, contentShareInfo));
        }

        #endregion
    }
}
