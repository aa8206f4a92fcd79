namespace WelvoNor.Managers
{
    using System;
    using System.Linq;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.MediaClient.WPF.Controls;
    using WelvoNor.DTOs;

    /// <summary>
    /// Binds one video view to the stream its settings name: it finds the stream through the
    /// media client, creates a frame source for it and hands the source to the view.
    /// </summary>
    public class VideoBindingMediator
    {
        public VideoBindingMediator(
            VideoControl view,
            VideoBindingSettings videoBindingSettings,
            IMediaClientLocator mediaClientLocator,
            ILogger logger)
        {
            View = view ?? throw new ArgumentNullException(nameof(view), "View argument is required!");
            Settings = videoBindingSettings ?? throw new ArgumentNullException(nameof(videoBindingSettings), "Video binding settings argument is required!");
            MediaClientLocator = mediaClientLocator ?? throw new ArgumentNullException(nameof(mediaClientLocator), "Media client locator argument is required!");
            Logger = logger;
        }

        public VideoControl View { get; }

        public VideoBindingSettings Settings { get; }

        /// <summary>
        /// Gets how many times <see cref="Bind"/> was tried.
        /// </summary>
        public int Attempts { get; private set; }

        private IMediaClientLocator MediaClientLocator { get; }

        private ILogger Logger { get; }

        /// <summary>
        /// Tries the binding once. Returns Success when the view got a frame source, Retry when the
        /// stream is not there yet; throws when the settings name no valid stream or there is no
        /// media client.
        /// </summary>
        public VideoBindingResult Bind()
        {
            Attempts++;
            var mediaClient = MediaClientLocator.GetMediaClient()
                ?? throw new InvalidOperationException("Media client is not available!");

            var mediaStream = FindStream(mediaClient);
            if (mediaStream == null)
            {
                Logger?.Info($"No stream yet for binding [{Settings.ArgumentType}] of video control [{View.TrackingID}] (attempt {Attempts})");
                return VideoBindingResult.Retry;
            }

            View.Attach(mediaStream.CreateMediaFrameSource());
            Logger?.Info($"Video control [{View.TrackingID}] was bound to stream [{mediaStream.MediaStreamKey}]");
            return VideoBindingResult.Success;
        }

        private IMediaStream FindStream(IMediaClientProxy mediaClient)
        {
            switch (Settings.ArgumentType)
            {
                case VideoBindingArgumentType.Stream:
                    return MediaStreamKey.TryParse(Settings.Stream, out var mediaStreamKey)
                        ? mediaClient.FindStream(mediaStreamKey)
                        : throw new ArgumentException("Media stream key is not valid!", nameof(Settings.Stream));
                case VideoBindingArgumentType.ParticipantStream:
                    return FindParticipantStream(mediaClient, new CSRCKey(Settings.ParticipantStream));
                case VideoBindingArgumentType.BindStream:
                case VideoBindingArgumentType.BindStreamWithSettings:
                    if (!StreamKey.TryParse(Settings.BindStream, out var streamKey) || !streamKey.IsValid())
                    {
                        throw new ArgumentException("Stream key is not valid!", nameof(Settings.BindStream));
                    }

                    return streamKey.Category == StreamCategory.Participant
                        ? FindParticipantStream(mediaClient, streamKey.GetParticipantKey())
                        : mediaClient.FindStream(streamKey.GetMediaStreamKey());
                default:
                    throw new ArgumentException($"No stream is named by binding argument [{Settings.ArgumentType}]", nameof(Settings.ArgumentType));
            }
        }

        private static IMediaStream FindParticipantStream(IMediaClientProxy mediaClient, CSRCKey participantKey)
        {
            return mediaClient.FindStreams()?.FirstOrDefault(s => s.ContributingSource.Equals(participantKey));
        }
    }
}
