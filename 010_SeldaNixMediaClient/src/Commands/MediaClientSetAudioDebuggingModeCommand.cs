/*
 * Switches audio debugging on or off through AudioSystemManager, supplying only InvokeAsyncImpl
 * and CommandName to MediaClientAsyncCommandBaseImpl.
 */
using System.Threading.Tasks;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    public sealed class MediaClientSetAudioDebuggingModeCommand : MediaClientAsyncCommandBaseImpl
    {
        /// <summary>
        /// Chosen at construction: true turns the mode on, and false turns it off.
        /// </summary>
        private readonly bool enable;

        protected override string CommandName => "SetAudioDebuggingModeAsync";

        public MediaClientSetAudioDebuggingModeCommand(IMediaClient mediaClient, bool enable) 
            : base(mediaClient)
        {
            this.enable = enable;
        }

        protected sealed override async Task InvokeAsyncImpl()
        {
            await GetMediaClient().AudioSystemManager.SetAudioDebuggingModeAsync(enable);
        }
    }
}
