namespace SeldaNix.MediaClient.Commands
{
    using System;
    using Interfaces;
    using DTOs;
    using System.Threading.Tasks;

    /// <summary>
    /// Command to lighing video effect to media client.
    /// </summary>
    public sealed class MediaClientSetLightingVideoEffectCommand : MediaClientAsyncCommand<bool>
    {
        #region Properties

        /// <summary>
        /// Settings to lighting video effect.
        /// </summary>
        public VideoLightingEffectSettings Settings { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientSetLightingVideoEffectCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="settings">settings to lighting video effect.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public MediaClientSetLightingVideoEffectCommand(IMediaClient mediaClient, VideoLightingEffectSettings settings)
            : base(mediaClient)
        {
            // A null argument is rejected at construction rather than at invocation.
            if (settings == null)
            {
                throw new ArgumentNullException("settings", "Settings argument is required!");
            }

            // copy the data to new object
            Settings = settings.DeepCopy();
        }

        #endregion

        #region Command Overrides

        /// <summary>
        /// Actual command execution call performing the command sequence.
        /// </summary>
        /// <returns>Result of the operation execution.</returns>
        public async override Task<IResult<bool>> InvokeAsync()
        {
            // Both checks run before any state changes.
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                // Mark command invoked
                SetInvoked();

                // Subscribe media client events
                SubscribeToEvents();

                // Begin lighting video effect
                var res = await GetMediaClient().VideoEffectsManager.SetLightingEffectAsync(Settings).ConfigureAwait(false);

                // On success the events stay subscribed; only the failure path unsubscribes.
                SetResult(new Result<bool>(true, string.Empty, null, res));
            }
            catch (Exception ex)
            {
                // Unsubscribe media client events
                UnsubscribeFromEvents();
                // This calls the local overload, which sets a fixed message and a false value.
                SetResult(false, ex);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// This hides the base SetResult(bool, string, Exception) shape with a two-argument version
        /// specific to this command.
        /// </summary>
        private void SetResult(bool success, Exception error)
        {
            var errorMessage = success ? string.Empty : "Failed to set lighting video effect";
            // The value is always false here, whatever success is.
            SetResult(new Result<bool>(success, errorMessage, error, false));
        }
        #endregion
    }
}
