using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// Represents a command used to unmute the (current user's) audio.
    /// </summary>
    public sealed class MediaClientUnmuteAudioCommand : MediaClientToggleAudioMuteCommand
    {
        #region Constructor

        /// <summary>
        /// Passing false as the mute state unmutes; the value is fixed, so callers cannot choose
        /// it.
        /// </summary>
        public MediaClientUnmuteAudioCommand(IMediaClient mediaClient)
            : base(mediaClient, false /* unmute audio */)
        {
        }

        #endregion
    }
}
