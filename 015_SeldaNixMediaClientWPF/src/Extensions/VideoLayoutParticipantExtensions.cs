/*
 * Picks the microphone icon for a video layout participant from its audio mute flags; a null
 * participant gets no icon.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.WPF.DTOs;

namespace SeldaNix.MediaClient.WPF.Extensions {
    public static class VideoLayoutParticipantExtensions {
        public static MicIconMode GetMicMode(this VideoLayoutParticipant participant) {
            if (participant == null)
                return MicIconMode.None;

            // Local mute is checked first, so a participant with both flags set shows Muted rather
            // than ModeratorMuted.
            if (participant.IsAudioLocalMuted)
                return MicIconMode.Muted;

            if (participant.IsAudioRemoteMuted)
                return MicIconMode.ModeratorMuted;

            return MicIconMode.Unmuted;
        }
    }
}
