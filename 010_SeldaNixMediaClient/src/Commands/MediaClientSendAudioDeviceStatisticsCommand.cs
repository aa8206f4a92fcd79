using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The send audio device statistics command.
    /// </summary>
    public sealed class MediaClientSendAudioDeviceStatisticsCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Gets the audio device statistics.
        /// </summary>
        /// <value>
        /// The audio device statistics.
        /// </value>
        public AudioDeviceStats AudioDeviceStats { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientSendAudioDeviceStatisticsCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="audioDeviceStats">The audio device statistics.</param>
        public MediaClientSendAudioDeviceStatisticsCommand(IMediaClient mediaClient, AudioDeviceStats audioDeviceStats) : base(mediaClient)
        {
            // Validate the argument ...
            if (audioDeviceStats == null)
            {
                // A null argument fails here, so invoke always sends a snapshot taken at
                // construction.
                throw new ArgumentNullException(nameof(audioDeviceStats), "Audio device statistics argument is required!");
            }

            // Copy the argument
            // This is required to prevent hard to track changes !!!
            AudioDeviceStats = audioDeviceStats.DeepCopy();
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
                // This completes without a return value; the result is success once the call
                // returns.
                await GetMediaClient().SendAudioDeviceStatisticsAsync(AudioDeviceStats).ConfigureAwait(false);
                SetResult(true, null);
            }
            catch (Exception error)
            {
                UnsubscribeFromEvents();
                SetResult(false, error);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Private Instance Methods

        private void SetResult(bool success, Exception error)
        {
            var errorMessage = !success ? "Failed to send audio statistics" : string.Empty;
            // This is a plain Result with no payload, unlike the Result of bool used by other
            // commands.
            SetResult(new Result(success, errorMessage, error));
        }

        #endregion
    }
}
