using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// Represents a command used to unmute the (current user's) video.
    /// </summary>
    public sealed class MediaClientUnmuteVideoCommand : MediaClientToggleVideoMuteCommand
    {
        #region Constructor

        /// <summary>
        /// The base flag means muted, so false unmutes; the preview commands use true for on.
        /// </summary>
        public MediaClientUnmuteVideoCommand(IMediaClient mediaClient)
            : base(mediaClient, false /* unmute video */)
        {
        }

        #endregion
    }
}
