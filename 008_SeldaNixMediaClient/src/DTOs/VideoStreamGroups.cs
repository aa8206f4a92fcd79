/*
 * Value objects describe a video layout. Per-slot quality and frame-rate bounds are grouped into
 * speaker groups, speaker groups into occupancy groups, and per-stream parameters sit in a set
 * ordered by a comparer. Each type offers a copy constructor behind DeepCopy, so a copy shares no
 * mutable nested object with its source. Each also offers value equality with a matching hash. The
 * collection types compare element by element in enumeration order and skip null entries when
 * copied. Json.NET builds the single objects through their [JsonConstructor] overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The quality and frame rate bounds that one video stream slot is given.
    /// Two constraints with the same bounds are equal and hash alike, so runs of equal slots form speaker groups.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoStreamConstraints : ICopyable<VideoStreamConstraints>, IEquatable<VideoStreamConstraints>
    {
        #region Properties

        public VideoQualityConstraint MaxQuality { get; set; }

        public VideoFrameRateConstraint MaxFps { get; set; }

        public VideoQualityConstraint MinQuality { get; set; }

        public VideoFrameRateConstraint MinFps { get; set; }

        #endregion

        #region Constructors

        public VideoStreamConstraints()
        {
        }

        /// <summary>
        /// Json.NET calls this overload when deserializing, matching the camelCase JSON names to
        /// the parameters.
        /// </summary>
        [JsonConstructor]
        public VideoStreamConstraints(VideoQualityConstraint maxQuality, VideoFrameRateConstraint maxFps, VideoQualityConstraint minQuality, VideoFrameRateConstraint minFps)
        {
            MaxQuality = maxQuality;
            MaxFps = maxFps;
            MinQuality = minQuality;
            MinFps = minFps;
        }

        /// <summary>
        /// A null original leaves all four bounds at their default values instead of throwing, so
        /// DeepCopy never fails.
        /// </summary>
        public VideoStreamConstraints(VideoStreamConstraints original)
        {
            if (original == null)
                return;

            MaxQuality = original.MaxQuality;
            MaxFps = original.MaxFps;
            MinQuality = original.MinQuality;
            MinFps = original.MinFps;
        }

        #endregion

        #region Methods

        public VideoStreamConstraints DeepCopy() => new VideoStreamConstraints(this);

        public override bool Equals(object obj) => Equals(obj as VideoStreamConstraints);

        public bool Equals(VideoStreamConstraints other)
        {
            // A null argument gives false. Otherwise all four bounds must match, which is what
            // GetHashCode combines.
            return !ReferenceEquals(other, null) && MaxQuality == other.MaxQuality && MaxFps == other.MaxFps &&
                   MinQuality == other.MinQuality && MinFps == other.MinFps;
        }

        public override int GetHashCode()
        {
            // The unchecked block lets the multiplications wrap and the casts pass even in a
            // checked build. For int values 1, 2, 3, 4 the steps give 1, 399, 158400 and finally
            // 62884804.
            unchecked
            {
                var hash = (int)MaxQuality;
                hash = (hash * 397) ^ (int)MaxFps;
                hash = (hash * 397) ^ (int)MinQuality;
                return (hash * 397) ^ (int)MinFps;
            }
        }

        /// <summary>
        /// The maximum bounds come first, then the minimum bounds in parentheses, each as
        /// quality@fps.
        /// </summary>
        public override string ToString() => $"{MaxQuality}@{MaxFps} (min {MinQuality}@{MinFps})";

        #endregion
    }

    /// <summary>
    /// One constraints entry per video stream slot, in slot order.
    /// </summary>
    [Serializable]
    public sealed class VideoStreamConstraintsCollection : List<VideoStreamConstraints>, ICopyable<VideoStreamConstraintsCollection>, IEquatable<VideoStreamConstraintsCollection>
    {
        public VideoStreamConstraintsCollection()
        {
        }

        public VideoStreamConstraintsCollection(VideoStreamConstraintsCollection original)
        {
            if (ReferenceEquals(original, null))
                return;

            // Null entries are skipped, so the copy can be shorter than the source and then is not
            // Equal to it.
            AddRange(original.Where(item => item != null).Select(item => item.DeepCopy()));
        }

        public VideoStreamConstraintsCollection DeepCopy() => new VideoStreamConstraintsCollection(this);

        public override bool Equals(object obj) => Equals(obj as VideoStreamConstraintsCollection);

        public bool Equals(VideoStreamConstraintsCollection other)
        {
            // Order counts: the same items in another order are not equal. The reference check
            // only skips the element walk when both sides are one object.
            return !ReferenceEquals(other, null) && (ReferenceEquals(this, other) || this.SequenceEqual(other));
        }

        /// <summary>
        /// The seed makes an empty collection hash to 30011. With one item of hash h the result is
        /// 11914367 ^ h, and null items add 0.
        /// </summary>
        public override int GetHashCode() => this.Aggregate(30011, (hash, item) => (hash * 397) ^ (item?.GetHashCode() ?? 0));
    }

    /// <summary>
    /// The parameters of one video stream of a layout: its id, the participant pinned to it, its speaker
    /// group and its bandwidth priority.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoStreamParameters : ICopyable<VideoStreamParameters>, IEquatable<VideoStreamParameters>
    {
        #region Properties

        public uint StreamId { get; set; }

        public uint PinnedParticipant { get; set; }

        public uint SpeakerGroup { get; set; }

        public uint BandwidthPriority { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Only the id is set; pinned participant, speaker group and priority stay 0.
        /// </summary>
        public VideoStreamParameters(uint streamId)
        {
            StreamId = streamId;
        }

        [JsonConstructor]
        public VideoStreamParameters(uint streamId, uint pinnedParticipant, uint speakerGroup, uint bandwidthPriority)
        {
            StreamId = streamId;
            PinnedParticipant = pinnedParticipant;
            SpeakerGroup = speakerGroup;
            BandwidthPriority = bandwidthPriority;
        }

        /// <summary>
        /// A null original yields a stream whose four values are all 0, because each ?? falls back
        /// to 0.
        /// </summary>
        public VideoStreamParameters(VideoStreamParameters original)
            : this(original?.StreamId ?? 0, original?.PinnedParticipant ?? 0, original?.SpeakerGroup ?? 0, original?.BandwidthPriority ?? 0)
        {
        }

        #endregion

        #region Methods

        public VideoStreamParameters DeepCopy() => new VideoStreamParameters(this);

        public override bool Equals(object obj) => Equals(obj as VideoStreamParameters);

        public bool Equals(VideoStreamParameters other)
        {
            return !ReferenceEquals(other, null) && StreamId == other.StreamId && PinnedParticipant == other.PinnedParticipant &&
                   SpeakerGroup == other.SpeakerGroup && BandwidthPriority == other.BandwidthPriority;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The unchecked block also keeps a uint above int.MaxValue from throwing on the
                // cast; it wraps to a negative int. Ids 1, 2, 3, 4 hash to 62884804.
                var hash = (int)StreamId;
                hash = (hash * 397) ^ (int)PinnedParticipant;
                hash = (hash * 397) ^ (int)SpeakerGroup;
                return (hash * 397) ^ (int)BandwidthPriority;
            }
        }

        #endregion
    }

    /// <summary>
    /// The streams of a layout, ordered (and kept unique) by stream id through <see cref="VideoStreamParametersComparer"/>.
    /// </summary>
    [Serializable]
    public sealed class VideoStreamParametersCollection : SortedSet<VideoStreamParameters>,
        ICopyable<VideoStreamParametersCollection>,
        IEquatable<VideoStreamParametersCollection>,
        ISerializable
    {
        /// <summary>
        /// The comparer fixes both the order and what counts as a duplicate: Add on an item it
        /// ranks equal to one already present returns false and keeps the old item.
        /// </summary>
        public VideoStreamParametersCollection()
            : base(new VideoStreamParametersComparer())
        {
        }

        public VideoStreamParametersCollection(VideoStreamParametersCollection original)
            : base(new VideoStreamParametersComparer())
        {
            if (ReferenceEquals(original, null))
                return;

            // Null items are dropped, and the source is already unique under the same comparer
            // type, so every copy is added.
            foreach (var item in original.Where(item => item != null))
            {
                Add(item.DeepCopy());
            }
        }

        /// <summary>
        /// Binary serialization calls this constructor; SortedSet rebuilds its items and comparer
        /// from the stored data.
        /// </summary>
        private VideoStreamParametersCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The explicit implementation demands the serialization-formatter permission and hands all
        /// the writing to SortedSet.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public VideoStreamParametersCollection DeepCopy() => new VideoStreamParametersCollection(this);

        public override bool Equals(object obj) => Equals(obj as VideoStreamParametersCollection);

        public bool Equals(VideoStreamParametersCollection other)
        {
            // SortedSet enumerates in comparer order, so two sets holding equal items compare
            // equal whatever order they were filled in.
            return !ReferenceEquals(other, null) && (ReferenceEquals(this, other) || this.SequenceEqual(other));
        }

        public override int GetHashCode() => this.Aggregate(30011, (hash, item) => (hash * 397) ^ (item?.GetHashCode() ?? 0));
    }

    /// <summary>
    /// A run of participants (by speaking order) whose streams share the same constraints.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoStreamSpeakerGroup : ICopyable<VideoStreamSpeakerGroup>, IEquatable<VideoStreamSpeakerGroup>
    {
        #region Properties

        public uint Id { get; set; }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The initializers keep Constraints and MembershipRange non-null for objects built by the
        /// parameterless constructor.
        /// </summary>
        public VideoStreamConstraints Constraints { get; set; } = new VideoStreamConstraints();

        public VideoStreamRange MembershipRange { get; set; } = new VideoStreamRange();

        #endregion

        #region Constructors

        public VideoStreamSpeakerGroup()
        {
        }

        [JsonConstructor]
        public VideoStreamSpeakerGroup(uint id, string name, VideoStreamConstraints constraints, VideoStreamRange membershipRange)
        {
            Id = id;
            // Null arguments are replaced with empty values, so the properties are non-null after
            // this constructor.
            Name = name ?? string.Empty;
            Constraints = constraints ?? new VideoStreamConstraints();
            MembershipRange = membershipRange ?? new VideoStreamRange();
        }

        public VideoStreamSpeakerGroup(VideoStreamSpeakerGroup original)
        {
            // A null original keeps the initializer defaults: empty name, new constraints and a
            // new range.
            if (original == null)
                return;

            Id = original.Id;
            Name = original.Name ?? string.Empty;
            // The nested constraints and range are copied, not shared, so editing the copy cannot
            // change the source.
            Constraints = original.Constraints?.DeepCopy() ?? new VideoStreamConstraints();
            MembershipRange = original.MembershipRange?.DeepCopy() ?? new VideoStreamRange();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Valid when it has constraints and a valid membership range.
        /// </summary>
        public bool IsValid() => Constraints != null && MembershipRange != null && MembershipRange.IsValid();

        /// <summary>
        /// The number of participants in the membership range; 0 when the range is not valid.
        /// </summary>
        public int GetMembershipCount() => MembershipRange == null ? 0 : (int)MembershipRange.GetInclusiveCount();

        public VideoStreamSpeakerGroup DeepCopy() => new VideoStreamSpeakerGroup(this);

        public override bool Equals(object obj) => Equals(obj as VideoStreamSpeakerGroup);

        public bool Equals(VideoStreamSpeakerGroup other)
        {
            // The static Equals(object, object) handles nulls on either side and then calls the
            // virtual Equals of the constraints and range.
            return !ReferenceEquals(other, null) && Id == other.Id && Name == other.Name &&
                   Equals(Constraints, other.Constraints) && Equals(MembershipRange, other.MembershipRange);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Only Id and Constraints feed the hash. Both are part of Equals, so equal groups
                // hash alike, while groups that differ only in name or range collide.
                return ((int)Id * 397) ^ (Constraints?.GetHashCode() ?? 0);
            }
        }

        #endregion
    }

    /// <summary>
    /// The speaker groups of an occupancy group, in speaking order.
    /// </summary>
    [Serializable]
    public sealed class VideoStreamSpeakerGroupCollection : List<VideoStreamSpeakerGroup>, ICopyable<VideoStreamSpeakerGroupCollection>, IEquatable<VideoStreamSpeakerGroupCollection>
    {
        public VideoStreamSpeakerGroupCollection()
        {
        }

        public VideoStreamSpeakerGroupCollection(VideoStreamSpeakerGroupCollection original)
        {
            if (ReferenceEquals(original, null))
                return;

            // Each non-null group is deep-copied, so the constraints and ranges inside are not
            // shared.
            AddRange(original.Where(item => item != null).Select(item => item.DeepCopy()));
        }

        public VideoStreamSpeakerGroupCollection DeepCopy() => new VideoStreamSpeakerGroupCollection(this);

        public override bool Equals(object obj) => Equals(obj as VideoStreamSpeakerGroupCollection);

        public bool Equals(VideoStreamSpeakerGroupCollection other)
        {
            return !ReferenceEquals(other, null) && (ReferenceEquals(this, other) || this.SequenceEqual(other));
        }

        public override int GetHashCode() => this.Aggregate(30011, (hash, item) => (hash * 397) ^ (item?.GetHashCode() ?? 0));
    }

    /// <summary>
    /// The speaker groups a layout uses while the meeting's occupancy lies in <see cref="OccupancyLimits"/>.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoStreamOccupancyGroup : ICopyable<VideoStreamOccupancyGroup>, IEquatable<VideoStreamOccupancyGroup>
    {
        #region Properties

        public uint Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public VideoStreamRange OccupancyLimits { get; set; } = new VideoStreamRange();

        public VideoStreamSpeakerGroupCollection SpeakerGroups
        {
            get => speakerGroups;
            // Assigning null stores an empty collection instead, so SpeakerGroups is never null;
            // GetHashCode below depends on that.
            set => speakerGroups = value ?? new VideoStreamSpeakerGroupCollection();
        }

        private VideoStreamSpeakerGroupCollection speakerGroups = new VideoStreamSpeakerGroupCollection();

        #endregion

        #region Constructors

        public VideoStreamOccupancyGroup()
        {
        }

        [JsonConstructor]
        public VideoStreamOccupancyGroup(uint id, string name, VideoStreamRange occupancyLimits, VideoStreamSpeakerGroupCollection speakerGroups)
        {
            Id = id;
            Name = name ?? string.Empty;
            OccupancyLimits = occupancyLimits ?? new VideoStreamRange();
            // Going through the property setter turns a null collection into an empty one.
            SpeakerGroups = speakerGroups;
        }

        public VideoStreamOccupancyGroup(VideoStreamOccupancyGroup original)
        {
            if (original == null)
                return;

            Id = original.Id;
            Name = original.Name ?? string.Empty;
            OccupancyLimits = original.OccupancyLimits?.DeepCopy() ?? new VideoStreamRange();
            // A null source collection reaches the setter as null and becomes an empty collection.
            SpeakerGroups = original.SpeakerGroups?.DeepCopy();
        }

        #endregion

        #region Methods

        public VideoStreamOccupancyGroup DeepCopy() => new VideoStreamOccupancyGroup(this);

        public override bool Equals(object obj) => Equals(obj as VideoStreamOccupancyGroup);

        public bool Equals(VideoStreamOccupancyGroup other)
        {
            // Speaker groups are compared in order through the collection's SequenceEqual.
            return !ReferenceEquals(other, null) && Id == other.Id && Name == other.Name &&
                   Equals(OccupancyLimits, other.OccupancyLimits) && Equals(SpeakerGroups, other.SpeakerGroups);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The collection hash starts at 30011, so a group with no speaker groups still
                // gets a defined hash.
                return ((int)Id * 397) ^ SpeakerGroups.GetHashCode();
            }
        }

        #endregion
    }

    /// <summary>
    /// Orders occupancy groups by id.
    /// </summary>
    public class VideoStreamOccupancyGroupComparer : IComparer<VideoStreamOccupancyGroup>
    {
        /// <summary>
        /// Groups are ordered by ascending Id, and equal ids compare as 0, so a sorted set using
        /// this comparer keeps one group per id. A null on either side throws instead of sorting
        /// first.
        /// </summary>
        public int Compare(VideoStreamOccupancyGroup x, VideoStreamOccupancyGroup y)
        {
            if (x == null)
                throw new ArgumentNullException("x", "x argument is required!");

            if (y == null)
                throw new ArgumentNullException("y", "y argument is required!");

            return x.Id.CompareTo(y.Id);
        }
    }
}
