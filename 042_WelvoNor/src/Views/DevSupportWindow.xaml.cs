/*
 * A developer support window whose buttons ask the media client to raise forced
 * video-quality-index and video-effects events. Each click handler awaits a helper that casts the
 * enum value to int, wraps it in a VariantObject and sends it under a fixed command name. The
 * media client is obtained by invoking the supplied locator on every send. When the locator
 * returns null, the send is skipped.
 */
namespace WelvoNor.Views
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;

    using ReactNative.Bridge;

    /// <summary>
    /// Interaction logic for DevSupportWindow.xaml
    /// </summary>
    internal partial class DevSupportWindow : Window
    {
        private ReactContext Context { get; }

        /// <summary>
        /// Invoked on every send, so the window uses the client that is current at click time, not
        /// one captured at construction.
        /// </summary>
        private Func<IMediaClient> MediaClientLocator { get; }

        private IMediaClient MediaClient => this.MediaClientLocator?.Invoke();

        internal DevSupportWindow(ReactContext context, Func<IMediaClient> mediaClientLocator)
        {
            // Both arguments are required, and they are set before InitializeComponent runs.
            this.Context = context ?? throw new ArgumentNullException(nameof(context), "The ReactContext argument is required!");
            this.MediaClientLocator = mediaClientLocator ?? throw new ArgumentNullException(nameof(mediaClientLocator), "The MediaClientLocator argument is required!");

            InitializeComponent();
        }

        /// <summary>
        /// Each button maps to one quality level in order 1 to 4: QualityIndex1 to QualityIndex4.
        /// </summary>
        private async void OnSendVideoQualityIndexChanged_1(object sender, RoutedEventArgs e)
        {
            // Awaits the send, so the handler finishes only after the command has been sent or
            // skipped.
            await this.SendForceVideoQualityIndexChangedEventAsync(VideoQualityIndex.QualityIndex1);
        }

        private async void OnSendVideoQualityIndexChanged_2(object sender, RoutedEventArgs e)
        {
            await this.SendForceVideoQualityIndexChangedEventAsync(VideoQualityIndex.QualityIndex2);
        }

        private async void OnSendVideoQualityIndexChanged_3(object sender, RoutedEventArgs e)
        {
            await this.SendForceVideoQualityIndexChangedEventAsync(VideoQualityIndex.QualityIndex3);
        }

        private async void OnSendVideoQualityIndexChanged_4(object sender, RoutedEventArgs e)
        {
            await this.SendForceVideoQualityIndexChangedEventAsync(VideoQualityIndex.QualityIndex4);
        }

        private async void OnSendVideoEffectsSuccessEvent(object sender, RoutedEventArgs e)
        {
            // The effects buttons work like the quality buttons: each one sends a single
            // VideoEffectsEvent value.
            await this.SendForceVideoEffectsEventAsync(VideoEffectsEvent.EffectApplied);
        }

        private async void OnSendVideoEffectsBackgroundApplyErrorEvent(object sender, RoutedEventArgs e)
        {
            await this.SendForceVideoEffectsEventAsync(VideoEffectsEvent.BackgroundApplyError);
        }

        private async void OnSendVideoEffectsUnrecoverableErrorEvent(object sender, RoutedEventArgs e)
        {
            await this.SendForceVideoEffectsEventAsync(VideoEffectsEvent.UnrecoverableError);
        }

        private async void OnSendVideoEffectsEngineHungEvent(object sender, RoutedEventArgs e)
        {
            await this.SendForceVideoEffectsEventAsync(VideoEffectsEvent.EngineHung);
        }

        private async Task SendForceVideoQualityIndexChangedEventAsync(VideoQualityIndex videoQualityIndex)
        {
            // Sends the enum's integer value as the parameter of the
            // FORCE_VIDEO_QUALITY_INDEX_CHANGED_EVENT command.
            await this.SendMediaClientCommandAsync("FORCE_VIDEO_QUALITY_INDEX_CHANGED_EVENT", new VariantObject((int)videoQualityIndex));
        }

        private async Task SendForceVideoEffectsEventAsync(VideoEffectsEvent videoEffectsEvent)
        {
            // Same pattern, with the effects event's integer value under
            // FORCE_VIDEO_EFFECTS_EVENT.
            await this.SendMediaClientCommandAsync("FORCE_VIDEO_EFFECTS_EVENT", new VariantObject((int)videoEffectsEvent));
        }

        private async Task SendMediaClientCommandAsync(string command, VariantObject commandParameter)
        {
            var mediaClient = this.MediaClient;
            // When the locator yields null, the command is dropped without an error or a log
            // entry.
            if (mediaClient != null)
            {
                await mediaClient.SendCommandAsync(command, commandParameter);
            }
        }
    }
}
