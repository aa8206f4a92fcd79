using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// Represents a command used to stop the local video preview.
    /// </summary>
    public sealed class MediaClientStopLocalVideoPreviewCommand : MediaClientToggleVideoPreviewCommand
    {
        #region Constructor

        /// <summary>
        /// This fixed false is the only difference from the start command, which passes true.
        /// </summary>
        public MediaClientStopLocalVideoPreviewCommand(IMediaClient mediaClient)
            : base(mediaClient, false /* stop local video preview */)
        {
        }

        #endregion
    }
}
