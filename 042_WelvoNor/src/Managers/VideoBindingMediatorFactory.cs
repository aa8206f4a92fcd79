/*
 * Builds one VideoBindingMediator per call from a view and its binding settings, and gives every
 * mediator the same media-client locator and logger. The locator is required at construction, but
 * the logger is stored without a null check, so mediators may receive null.
 */
namespace WelvoNor.Managers
{
    using System;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.MediaClient.WPF.Controls;
    using WelvoNor.DTOs;

    public class VideoBindingMediatorFactory {
        public VideoBindingMediatorFactory(
          IMediaClientLocator mediaClientLocator,
          ILogger logger
        ) {
            MediaClientLocator = mediaClientLocator ?? throw new ArgumentNullException("mediaClientLocator", "Media client locator argument is required!");
            Logger = logger;
        }

        private IMediaClientLocator MediaClientLocator { get; }

        private ILogger Logger { get; }

        public VideoBindingMediator Create(VideoControl view, VideoBindingSettings videoBindingSettings) {
            return new VideoBindingMediator(view, videoBindingSettings, MediaClientLocator, Logger);
        }
    }
}
