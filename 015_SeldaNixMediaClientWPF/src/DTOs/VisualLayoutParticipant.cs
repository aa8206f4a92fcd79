namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// A participant as a video or audio layout shows it: identity, name, stream and audio/video state.
    /// The mute flags (and so the mic icon, GetMicMode) come from the video layout participant.
    /// </summary>
    public class VisualLayoutParticipant : WPF.DTOs.VideoLayoutParticipant
    {
        /// <summary>
        /// The key that identifies the participant's tile in a layout.
        /// </summary>
        public string ParticipantGuid { get; set; }

        public VisualParticipantName ParticipantName { get; set; }

        public CSRCKey ContributingSource { get; set; } = CSRCKey.Invalid;

        public MediaStreamKey MediaStreamKey { get; set; } = MediaStreamKey.Invalid;

        public MediaStreamType MediaStreamType { get; set; }

        public int MediaStreamIndex { get; set; } = -1;

        public bool IsAudioOnly { get; set; }

        public bool IsSuspendedVideo { get; set; }

        public bool IsPSTNParticipant { get; set; }

        public bool ShowSuspendedVideoWarning { get; set; }

        /// <summary>
        /// The last video frame, as a base64 encoded image.
        /// </summary>
        public string LastFrameImage { get; set; }

        public int SignalStrength { get; set; }

        public ImageInfo ParticipantImage { get; set; }

        /// <summary>
        /// A copy that later changes of this instance do not reach (the name is immutable and shared).
        /// </summary>
        public VisualLayoutParticipant DeepCopy()
        {
            return (VisualLayoutParticipant)MemberwiseClone();
        }
    }
}
