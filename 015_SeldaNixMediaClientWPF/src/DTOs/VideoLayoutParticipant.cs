namespace SeldaNix.MediaClient.WPF.DTOs
{
    /// <summary>
    /// A participant shown in a video layout, with the audio mute state that picks its mic icon.
    /// </summary>
    public class VideoLayoutParticipant
    {
        /// <summary>
        /// Gets or sets a value indicating whether the participant muted their own audio.
        /// </summary>
        public bool IsAudioLocalMuted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a moderator muted the participant's audio.
        /// </summary>
        public bool IsAudioRemoteMuted { get; set; }
    }
}
