/*
 * JSON form of one participant's call state: identifiers, layout strings, sent and received video
 * sizes, send and mute flags, codec names, talking state, a call quality number and physical
 * connections. Nothing is validated, so absent numbers read as 0, absent flags as false and absent
 * Guids as Guid.Empty.
 */
namespace SeldaNix.AppUI.DTOs.Widget
{
    using AppUI.DTOs.Converters;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class MeetingParticipantInfo
    {
        [JsonProperty("meetingId")]
        public string MeetingId { get; set; }

        [JsonProperty("callguid")]
        public Guid Callguid { get; set; }

        /// <summary>
        /// The attribute passes "seamguid:" to PrefixedGuidConverter's constructor, so this Guid
        /// goes through that converter, while Callguid uses Json.NET's plain Guid handling.
        /// </summary>
        [JsonProperty("participantGuid")]
        [JsonConverter(typeof(PrefixedGuidConverter), "seamguid:")]
        public Guid ParticipantGuid { get; set; }

        [JsonProperty("endpointType")]
        public string EndpointType { get; set; }

        /// <summary>
        /// Typed as object, so Json.NET returns JSON objects as tokens and primitives as their CLR
        /// values; readers must check the runtime type.
        /// </summary>
        [JsonProperty("endpoint")]
        public object Endpoint { get; set; }

        /// <summary>
        /// layout option for the participant choosed
        /// </summary>
        [JsonProperty("layoutMode")]
        public string LayoutMode { get; set; }

        /// <summary>
        /// This layout is effecive when layout mode is set to LAYOUT_SINGLE_MAIN_SUB
        /// </summary>
        [JsonProperty("subLayoutMode")]
        public string SublayoutMode { get; set; }

        [JsonProperty("videoWidthSent")]
        public int VideoWidthSent { get; set; }

        [JsonProperty("videoHeightSent")]
        public int VideoHeightSent { get; set; }

        [JsonProperty("videoHeightReceived")]
        public int VideoHeightReceived { get; set; }

        [JsonProperty("videoWidthReceived")]
        public int VideoWidthReceived { get; set; }

        [JsonProperty("isSendingAudio")]
        public bool IsSendingAudio { get; set; }

        [JsonProperty("isAudioLocalMuted")]
        public bool IsAudioLocalMuted { get; set; }

        [JsonProperty("isAudioRemoteMuted")]
        public bool IsAudioRemoteMuted { get; set; }

        [JsonProperty("isSendingVideo")]
        public bool IsSendingVideo { get; set; }

        [JsonProperty("isVideoLocalMuted")]
        public bool IsVideoLocalMuted { get; set; }

        [JsonProperty("isVideoRemoteMuted")]
        public bool IsVideoRemoteMuted { get; set; }

        /// <summary>
        /// Get-only and pre-filled, so Json.NET adds incoming items to this set and it is never
        /// null. PhysicalConnection has no Equals override, so two connections with equal contents
        /// stay as separate entries.
        /// </summary>
        [JsonProperty("physicalConnections")]
        public HashSet<PhysicalConnection> PhysicalConnections { get; } = new HashSet<PhysicalConnection>();

        [JsonProperty("clientAudioCodec")]
        public string ClientAudioCodec { get; set; }

        [JsonProperty("serverAudioCodec")]
        public string ServerAudioCodec { get; set; }

        [JsonProperty("clientVideoCodec")]
        public string ClientVideoCodec { get; set; }

        [JsonProperty("serverVideoCodec")]
        public string ServerVideoCodec { get; set; }

        [JsonProperty("isTalking")]
        public bool IsTalking { get; set; }

        [JsonProperty("callQuality")]
        public int CallQuality { get; set; }
    }
}
