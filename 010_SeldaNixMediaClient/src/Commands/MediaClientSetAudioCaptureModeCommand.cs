/*
 * Passes the AudioCaptureMode chosen at construction to
 * AudioSystemManager.SetAudioCaptureModeAsync. This class only supplies InvokeAsyncImpl and
 * CommandName to MediaClientAsyncCommandBaseImpl.
 */
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientSetAudioCaptureModeCommand : MediaClientAsyncCommandBaseImpl
    {
        private readonly AudioCaptureMode audioCaptureMode;

        /// <summary>
        /// A fixed string naming the manager method that the command calls.
        /// </summary>
        protected override string CommandName => "SetAudioCaptureModeAsync";

        public MediaClientSetAudioCaptureModeCommand(IMediaClient mediaClient, AudioCaptureMode audioCaptureMode) 
            : base(mediaClient)
        {
            this.audioCaptureMode = audioCaptureMode;
        }

        protected sealed override async Task InvokeAsyncImpl()
        {
            await GetMediaClient().AudioSystemManager.SetAudioCaptureModeAsync(audioCaptureMode);
        }
    }
}
