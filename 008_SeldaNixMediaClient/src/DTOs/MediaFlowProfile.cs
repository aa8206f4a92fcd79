using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The media flow setting for a client.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MediaFlowProfile
    {
        /// <summary>
        /// Unknown is 0 and differs from Default (1), so an unset profile is not taken as the
        /// default one.
        /// </summary>
        Unknown = 0,
        Default = 1,
        // Content share only. 
        ScreenShareOnly = 2,
        AudioOnly = 3,
        VideoOnly = 4,
        // Both Transmit and Receive are disconnected for audio.
        AudioMuted = 5,
        // Both Transmit and Receive are disconnected for audio.
        AudioDisabled = 6,
        // Both Transmit and Receive are disconnected for video.
        VideoMuted = 7,
        // Both Transmit and Receive are disconnected for video.
        VideoDisabled = 8,
        // Both Transmit and Receive are disconnected for both audio and video.
        AudioVideoMuted = 9,
        // Both Transmit and Receive are disconnected for both audio and video.
        AudioVideoDisabled = 10,
        // Same as AudioVideoDisabled. No inbound or outbound media traffic and created no stacks.
        NoMedia = 11,
        // Outbound only.
        AudioSendOnly = 12,
        // Inbound only.
        AudioReceiveOnly = 13,
        /// <summary>
        /// The values are serialized as camel-case names, so renaming a member breaks stored or
        /// sent data.
        /// </summary>
        VideoSendOnly = 14,
        VideoReceiveOnly = 15,
        Custom = 16
    }
}
