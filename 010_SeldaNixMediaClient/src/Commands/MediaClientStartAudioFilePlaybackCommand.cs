/*
 * Starts audio file playback through AudioSystemManager, using a copy of the given settings whose
 * file path is resolved against the application base directory.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientStartAudioFilePlaybackCommand : MediaClientAsyncCommandBaseImpl
    {
        private readonly AudioFilePlaybackSettings audioFilePlaybackSettings;

        protected override string CommandName => "StartAudioFilePlaybackAsync";

        public MediaClientStartAudioFilePlaybackCommand(IMediaClient mediaClient, AudioFilePlaybackSettings audioFilePlaybackSettings)
            : base(mediaClient)
        {
            // Works on a DeepCopy, so rewriting FilePath below leaves the caller's settings object
            // unchanged.
            this.audioFilePlaybackSettings = audioFilePlaybackSettings.DeepCopy();

            string basePath = AppDomain.CurrentDomain.BaseDirectory;
            // For example, FilePath "sounds/ring.wav" becomes that name under AppDomain's
            // BaseDirectory. A rooted FilePath is kept as is, because Path.Combine returns the
            // second path when it is rooted.
            this.audioFilePlaybackSettings.FilePath =  System.IO.Path.Combine(basePath, audioFilePlaybackSettings.FilePath);
        }

        protected sealed override async Task InvokeAsyncImpl()
        {
            await GetMediaClient().AudioSystemManager.StartAudioFilePlaybackAsync(audioFilePlaybackSettings);
        }
    }
}
