using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// Represents a command used to start the local video preview.
    /// </summary>
    public sealed class MediaClientStartLocalVideoPreviewCommand : MediaClientToggleVideoPreviewCommand
    {
        #region Constructor

        /// <summary>
        /// Here true means preview on, the reverse of the mute commands, where false means on.
        /// </summary>
        public MediaClientStartLocalVideoPreviewCommand(IMediaClient mediaClient)
            : base(mediaClient, true /* start local video preview */)
        {
        }

        #endregion
    }
}
