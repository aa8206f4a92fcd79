/*
 * Specializes the video mute toggle command for a given IMediaClient.
 */
namespace SeldaNix.MediaClient.Commands
{
    using SeldaNix.MediaClient.Interfaces;

    public sealed class MediaClientMuteVideoCommand : MediaClientToggleVideoMuteCommand
    {
        /// <summary>
        /// Passes true as the base constructor's flag for every instance.
        /// </summary>
        public MediaClientMuteVideoCommand(IMediaClient mediaClient)
            : base(mediaClient, true)
        {
        }
    }
}
