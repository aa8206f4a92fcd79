/*
 * Describes a stream's identity, state and format through read-only interfaces and one mutable
 * class. A MediaStreamInfo is built either from a media stream key, for a media stream, or from a
 * participant key, for a participant stream, which may also hold the key and info of the media
 * stream behind it. After construction its changeable members move only through the Update
 * methods, which return false when the value is already the same. The copy constructor accepts any
 * IMediaStreamInfo, and takes the object id, name and backing info only when the source is a
 * MediaStreamInfo.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Read-only view of a media stream's identity, state and format.
    /// </summary>
    public interface IMediaStreamInfo
    {
        StreamKey StreamKey { get; }

        StreamCategory StreamCategory { get; }

        MediaStreamKey MediaStreamKey { get; }

        MediaStreamType MediaStreamType { get; }

        CSRCKey ContributingSource { get; }

        CSRCKey ParticipantKey { get; }

        MediaStreamState StreamState { get; }

        MediaStreamingMode MediaStreamingMode { get; }

        VideoFrameFormat VideoFrameFormat { get; }

        string MediaStreamSourceKind { get; }
    }

    /// <summary>
    /// Read-only view of a participant's stream.
    /// </summary>
    public interface IParticipantStreamInfo
    {
        uint ObjectId { get; }

        string ObjectName { get; }

        StreamKey StreamKey { get; }

        StreamCategory StreamCategory { get; }

        MediaStreamState StreamState { get; }

        CSRCKey ParticipantKey { get; }

        MediaStreamKey MediaStreamKey { get; }

        MediaStreamType MediaStreamType { get; }

        int MediaStreamIndex { get; }

        VideoFrameFormat VideoFrameFormat { get; }
    }

    /// <summary>
    /// Read-only view of what a media frame source reads from.
    /// </summary>
    public interface IMediaFrameSourceInfo
    {
        StreamKey StreamKey { get; }

        CSRCKey ContributingSource { get; }

        StreamCategory StreamCategory { get; }

        MediaStreamKey MediaStreamKey { get; }

        MediaStreamType MediaStreamType { get; }

        int MediaStreamIndex { get; }

        string SourceKind { get; }

        MediaStreamState StreamState { get; }

        VideoFrameFormat VideoFrameFormat { get; }

        object UserData { get; }
    }

    /// <summary>
    /// Frame counts and rate of a media stream.
    /// </summary>
    public interface IMediaFrameStatistics
    {
        uint FrameCount { get; }

        uint FrameErrorCount { get; }

        DateTime FirstTick { get; }

        bool IsFrameRateAvailable { get; }

        MediaRatio FrameRate { get; }
    }

    /// <summary>
    /// A media stream's identity, state and format; a participant stream also keeps the participant key
    /// and the info of the media stream that backs it.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaStreamInfo : IMediaStreamInfo
    {
        #region Properties

        /// <summary>
        /// Set only by the participant constructor and by copying from another MediaStreamInfo; a
        /// media stream info keeps 0 here and an empty ObjectName.
        /// </summary>
        public uint ObjectId { get; }

        public string ObjectName { get; } = string.Empty;

        public StreamKey StreamKey { get; }

        /// <summary>
        /// Derived from StreamKey, which is get-only and fixed by the constructor, so the category
        /// never changes afterwards.
        /// </summary>
        public StreamCategory StreamCategory => StreamKey.Category;

        public MediaStreamKey MediaStreamKey { get; private set; } = MediaStreamKey.Invalid;

        /// <summary>
        /// Derived from MediaStreamKey, so Update(MediaStreamKey) also changes the type and
        /// MediaStreamIndex.
        /// </summary>
        public MediaStreamType MediaStreamType => MediaStreamKey.StreamType;

        public int MediaStreamIndex => MediaStreamKey.StreamIndex;

        public CSRCKey ContributingSource { get; private set; } = CSRCKey.Invalid;

        /// <summary>
        /// Get-only: it stays Invalid for an info built from a media stream key, and the Update
        /// methods never change it.
        /// </summary>
        public CSRCKey ParticipantKey { get; } = CSRCKey.Invalid;

        public MediaStreamState StreamState { get; private set; }

        public MediaStreamingMode MediaStreamingMode { get; private set; }

        /// <summary>
        /// Starts as an empty format rather than null, and Update(VideoFrameFormat) keeps it that
        /// way by turning null into an empty format.
        /// </summary>
        public VideoFrameFormat VideoFrameFormat { get; private set; } = VideoFrameFormat.MakeEmpty();

        public string MediaStreamSourceKind { get; private set; } = string.Empty;

        /// <summary>
        /// Held by reference, not copied, so copies made by DeepCopy share the same backing info
        /// object.
        /// </summary>
        public IMediaStreamInfo BackingMediaStreamInfo { get; private set; }

        #endregion

        #region Constructors

        public MediaStreamInfo(MediaStreamKey mediaStreamKey)
            : this(mediaStreamKey, string.Empty)
        {
        }

        public MediaStreamInfo(MediaStreamKey mediaStreamKey, string sourceKind)
        {
            // The StreamKey comes from the media stream key; ParticipantKey and ContributingSource
            // stay Invalid.
            StreamKey = new StreamKey(mediaStreamKey);
            MediaStreamKey = mediaStreamKey;
            MediaStreamSourceKind = sourceKind ?? string.Empty;
        }

        /// <summary>
        /// A participant stream with no object and no backing stream yet: ObjectId 0, an empty name
        /// and an Invalid backing key.
        /// </summary>
        public MediaStreamInfo(CSRCKey participantKey)
            : this(0, string.Empty, participantKey, MediaStreamKey.Invalid)
        {
        }

        public MediaStreamInfo(uint objectId, string objectName, CSRCKey participantKey, MediaStreamKey backingMediaStreamKey)
        {
            ObjectId = objectId;
            ObjectName = objectName ?? string.Empty;
            // The StreamKey of a participant stream comes from the participant key, not from the
            // backing media stream key.
            StreamKey = new StreamKey(participantKey);
            ParticipantKey = participantKey;
            // ContributingSource starts equal to the participant key but can later differ through
            // Update(CSRCKey), while ParticipantKey stays fixed.
            ContributingSource = participantKey;
            MediaStreamKey = backingMediaStreamKey;
        }

        public MediaStreamInfo(IMediaStreamInfo original)
        {
            // With a null original every member keeps its initial value; StreamKey has no
            // initializer, so it stays at its type's default.
            if (original == null)
            {
                return;
            }

            StreamKey = original.StreamKey;
            MediaStreamKey = original.MediaStreamKey;
            ContributingSource = original.ContributingSource;
            ParticipantKey = original.ParticipantKey;
            StreamState = original.StreamState;
            MediaStreamingMode = original.MediaStreamingMode;
            // The frame format is deep-copied so the two infos do not share it; a null format
            // becomes an empty one.
            VideoFrameFormat = original.VideoFrameFormat != null ? original.VideoFrameFormat.DeepCopy() : VideoFrameFormat.MakeEmpty();
            MediaStreamSourceKind = original.MediaStreamSourceKind ?? string.Empty;
            // Only a MediaStreamInfo source carries these members; any other IMediaStreamInfo
            // leaves ObjectId 0, an empty name and no backing info.
            if (original is MediaStreamInfo info)
            {
                ObjectId = info.ObjectId;
                ObjectName = info.ObjectName;
                BackingMediaStreamInfo = info.BackingMediaStreamInfo;
            }
        }

        #endregion

        #region Methods

        public MediaStreamInfo DeepCopy() => new MediaStreamInfo(this);

        /// <summary>
        /// Each Update sets its member only when the new value differs and returns whether it did,
        /// so a repeated value returns false and changes nothing.
        /// </summary>
        public bool Update(MediaStreamKey value)
        {
            if (MediaStreamKey == value) { return false; }
            MediaStreamKey = value;
            return true;
        }

        public bool Update(MediaStreamState value)
        {
            if (StreamState == value) { return false; }
            StreamState = value;
            return true;
        }

        public bool Update(MediaStreamingMode value)
        {
            if (MediaStreamingMode == value) { return false; }
            MediaStreamingMode = value;
            return true;
        }

        public bool Update(CSRCKey value)
        {
            if (ContributingSource == value) { return false; }
            ContributingSource = value;
            return true;
        }

        public bool Update(VideoFrameFormat value)
        {
            // Null counts as the empty format, and the stored value is a DeepCopy, so later
            // changes to the caller's object do not reach this info.
            var format = value ?? VideoFrameFormat.MakeEmpty();
            if (VideoFrameFormat == format) { return false; }
            VideoFrameFormat = format.DeepCopy();
            return true;
        }

        public bool UpdateSourceKind(string value)
        {
            // Null counts as empty, so UpdateSourceKind(null) on an info whose kind is already
            // empty returns false.
            value = value ?? string.Empty;
            if (MediaStreamSourceKind == value) { return false; }
            MediaStreamSourceKind = value;
            return true;
        }

        /// <summary>
        /// Keeps the info of the media stream that backs this participant stream; returns whether it changed.
        /// </summary>
        public bool UpdateBackingMediaStreamInfo(IMediaStreamInfo value)
        {
            // Compares references, so a different object with the same content still counts as a
            // change and is stored.
            if (ReferenceEquals(BackingMediaStreamInfo, value)) { return false; }
            BackingMediaStreamInfo = value;
            return true;
        }

        public ParticipantStreamInfo ToParticipantStreamInfo()
        {
            // Carries the object id, name, participant key, backing key, state and frame format;
            // ContributingSource, streaming mode, source kind and backing info are not passed on.
            return new ParticipantStreamInfo(ObjectId, ObjectName, ParticipantKey, MediaStreamKey, StreamState, VideoFrameFormat);
        }

        /// <summary>
        /// Shows the stream key, then the media stream key, the contributing source's Value and the
        /// state.
        /// </summary>
        public override string ToString() => $"{StreamKey} ({MediaStreamKey}, {ContributingSource.Value}, {StreamState})";

        #endregion
    }
}
