namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// Media flow state extension methods.
    /// </summary>
    public static class MediaFlowStateExtensions
    {
        /// <summary>
        /// Names the profile a media flow state matches; a state that matches none is Custom.
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the media flow profile</returns>
        public static MediaFlowProfile ToMediaFlowProfile(this MediaFlowState value)
        {
            if (value == null)
            {
                return MediaFlowProfile.Unknown;
            }

            var remoteEnabled = value.RemoteAudioEnabled && value.RemoteVideoEnabled && value.ContentStreamEnabled;
            if (remoteEnabled)
            {
                if (value.OutgoingAudioMuted && value.OutgoingVideoMuted) return MediaFlowProfile.AudioVideoMuted;
                if (value.OutgoingAudioMuted) return MediaFlowProfile.AudioMuted;
                if (value.OutgoingVideoMuted) return MediaFlowProfile.VideoMuted;
                return MediaFlowProfile.Default;
            }

            if (value.OutgoingAudioMuted && value.OutgoingVideoMuted && !value.RemoteAudioEnabled && !value.RemoteVideoEnabled)
            {
                return value.ContentStreamEnabled ? MediaFlowProfile.ScreenShareOnly : MediaFlowProfile.NoMedia;
            }

            return MediaFlowProfile.Custom;
        }
    }
}
