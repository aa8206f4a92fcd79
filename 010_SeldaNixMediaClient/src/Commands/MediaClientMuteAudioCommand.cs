/*
 * Specializes the audio mute toggle command for a given IMediaClient.
 */
namespace SeldaNix.MediaClient.Commands
{
    using SeldaNix.MediaClient.Interfaces;

    public sealed class MediaClientMuteAudioCommand : MediaClientToggleAudioMuteCommand
    {
        /// <summary>
        /// Passes true as the base constructor's flag for every instance.
        /// </summary>
        public MediaClientMuteAudioCommand(IMediaClient mediaClient)
            : base(mediaClient, true)
        {
        }
    }
}
