using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The start audio content share command.
    /// </summary>
    public sealed class MediaClientStartAudioContentShareCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public AudioContentShareSettings Settings { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientStartAudioContentShareCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="audioContentShareSettings">The audio content share settings.</param>
        public MediaClientStartAudioContentShareCommand(IMediaClient mediaClient, AudioContentShareSettings audioContentShareSettings) : base(mediaClient)
        {
            // Validate the argument ...
            if (audioContentShareSettings == null)
            {
                // A null argument fails at construction, so InvokeAsync never sees null settings.
                throw new ArgumentNullException(nameof(audioContentShareSettings), "Audio content share settings argument is required!");
            }

            // Copy the argument
            // This is required to prevent hard to track changes !!!
            Settings = audioContentShareSettings.DeepCopy();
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
                SubscribeToEvents();
                // Success is set as soon as this await returns; the command does not wait for any
                // share event.
                await GetMediaClient().ContentShareManager.StartAudioContentShareAsync(Settings).ConfigureAwait(false);
                SetResult(true, null);
            }
            catch (Exception error)
            {
                // Unsubscribing before the failure result means no late event can touch a command
                // that has already finished.
                UnsubscribeFromEvents();
                SetResult(false, error);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Private Instance Methods

        /// <summary>
        /// The bool payload is always false, so only the success flag matters to callers.
        /// </summary>
        private void SetResult(bool success, Exception error)
        {
            var errorMessage = !success ? "Failed to start audio content share" : string.Empty;

            SetResult(new Result<bool>(success, errorMessage, error, false));
        }

        #endregion
    }
}
