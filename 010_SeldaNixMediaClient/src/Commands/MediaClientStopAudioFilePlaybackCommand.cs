/*
 * Stops audio file playback through AudioSystemManager, supplying only InvokeAsyncImpl and
 * CommandName to MediaClientAsyncCommandBaseImpl.
 */
using System.Threading.Tasks;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientStopAudioFilePlaybackCommand : MediaClientAsyncCommandBaseImpl
    {
        protected override string CommandName => "StopAudioFilePlaybackAsync";

        public MediaClientStopAudioFilePlaybackCommand(IMediaClient mediaClient)
            : base(mediaClient)
        {

        }

        protected sealed override async Task InvokeAsyncImpl()
        {
            await GetMediaClient().AudioSystemManager.StopAudioFilePlaybackAsync();
        }
    }
}
