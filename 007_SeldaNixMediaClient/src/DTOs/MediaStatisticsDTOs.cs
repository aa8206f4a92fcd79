using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The members of the media session statistics that the protocol adapter reads and writes
    /// (SeldaNix.MediaClient.Protocol's MediaClientModelsAdapter).
    /// </summary>
    public sealed partial class MediaSessionStatistics
    {
        public SystemStatistics SystemStats { get; set; }

        public MediaSessionAudioStatistics AudioStats { get; set; }

        public MediaSessionVideoStatistics VideoStats { get; set; }

        public BandwidthStatistics BandwidthStats { get; set; }

        /// <summary>
        /// The request these statistics answer (its user data tells the requester they are its own).
        /// </summary>
        public MediaSessionStatsRequest Request { get; set; }
    }

    /// <summary>
    /// The system load part of <see cref="MediaSessionStatistics"/>.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class SystemStatistics
    {
        public int CpuLoad { get; set; }

        public int ProcessLoad { get; set; }

        public SystemStatistics()
        {
        }

        public SystemStatistics(int cpuLoad, int processLoad)
        {
            CpuLoad = cpuLoad;
            ProcessLoad = processLoad;
        }
    }

    /// <summary>
    /// The bandwidth part of <see cref="MediaSessionStatistics"/>.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class BandwidthStatistics
    {
        public int InboundBweBps { get; set; }

        public int OutboundBweBps { get; set; }

        public int SendTmmbrBps { get; set; }

        public int TotalInboundBps { get; set; }

        public int TotalOutboundBps { get; set; }

        public double InboundInstantaneousLoss { get; set; }

        public double OutboundInstantaneousLoss { get; set; }

        public BandwidthStatistics()
        {
        }

        public BandwidthStatistics(int inboundBweBps, int outboundBweBps, int sendTmmbrBps,
            int totalInboundBps, int totalOutboundBps,
            double inboundInstantaneousLoss, double outboundInstantaneousLoss)
        {
            InboundBweBps = inboundBweBps;
            OutboundBweBps = outboundBweBps;
            SendTmmbrBps = sendTmmbrBps;
            TotalInboundBps = totalInboundBps;
            TotalOutboundBps = totalOutboundBps;
            InboundInstantaneousLoss = inboundInstantaneousLoss;
            OutboundInstantaneousLoss = outboundInstantaneousLoss;
        }
    }

    /// <summary>
    /// The audio part of <see cref="MediaSessionStatistics"/>.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionAudioStatistics
    {
        public double TransmitLevel { get; set; }

        public double OutputLevel { get; set; }

        public double SignalToNoiseRatio { get; set; }

        public AudioStreamStats AudioStreamStats { get; set; }

        public int InboundBitrate { get; set; }

        public int OutboundBitrate { get; set; }

        /// <summary>
        /// The state of the engine's noise removal (DNR), as the engine names it.
        /// </summary>
        public string DnrStatus { get; set; }

        public double DnrNoiseRemoval { get; set; }

        public double DnrSuppressionGain { get; set; }
    }

    /// <summary>
    /// The audio stream counters of <see cref="MediaSessionAudioStatistics"/>.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AudioStreamStats
    {
        public uint DownLinkJitter { get; set; }

        public uint DownLinkPacketLossCount { get; set; }

        public uint DownLinkPacketCorrectedCount { get; set; }

        public uint DownLinkPayloadBytes { get; set; }

        public uint UpLinkJitter { get; set; }

        public uint UpLinkPacketLossCount { get; set; }

        public uint UpLinkPacketCorrectedCount { get; set; }

        public uint UpLinkPayloadBytes { get; set; }
    }

    /// <summary>
    /// The video part of <see cref="MediaSessionStatistics"/>: one entry per received and per sent stream.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionVideoStatistics
    {
        public VideoStreamStatsSet VideoReceiveStats { get; set; } = new VideoStreamStatsSet();

        public VideoStreamStatsSet VideoTransmitStats { get; set; } = new VideoStreamStatsSet();
    }

    /// <summary>
    /// A set of <see cref="VideoStreamStats"/>.
    /// </summary>
    [Serializable]
    public sealed class VideoStreamStatsSet : HashSet<VideoStreamStats>
    {
    }

    /// <summary>
    /// The counters of one video stream.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoStreamStats
    {
        public MediaStreamKey MediaStreamKey { get; set; }

        public MediaStreamDirection MediaStreamDirection { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int TotalBitRate { get; set; }

        public double InstantaneousLoss { get; set; }

        public uint CumulativeLost { get; set; }

        public int DelayMs { get; set; }

        public int FrameRate { get; set; }

        public int RtxRecoveredPackets { get; set; }

        public int FecRecoveredPackets { get; set; }

        public int RetransmitBitRate { get; set; }

        public string Codec { get; set; }

        /// <summary>
        /// The participant a share stream comes from.
        /// </summary>
        public CSRCKey ParticipantKey { get; set; }
    }

    /// <summary>
    /// One attribute of a media session, held by <see cref="MediaSessionAttributeCollection"/>.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionAttribute
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public MediaSessionAttributeValueType ValueType { get; set; }
    }

    /// <summary>
    /// The attributes of a media session, in order.
    /// </summary>
    public sealed partial class MediaSessionAttributeCollection : List<MediaSessionAttribute>
    {
    }
}

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The part of the screen a content share covers (carried by the protocol's ContentShareInfo).
    /// </summary>
    public sealed partial class ContentShareInfo
    {
        public ContentShareGeometry SharingGeometry { get; set; }
    }

    /// <summary>
    /// The session a disconnect is about, and the reason in words (carried by the protocol's
    /// MediaSessionDisconnectInfo).
    /// </summary>
    public sealed partial class MediaSessionDisconnectInfo
    {
        public MediaSessionInfo MediaSessionInfo { get; set; }

        public string ReasonMessage { get; set; }
    }
}
