/*
 * Carries the identity of a media session: object id and name, meeting id, URI and GUID, media
 * architecture type and video layout authority. ObjectId and ObjectName are get-only and set only
 * by constructors. The other properties have internal setters, so outside this assembly they are
 * read-only after construction. The JSON constructor stores its five values as given and leaves
 * the architecture type and layout authority at their enum defaults. The copy constructor copies
 * all seven values and turns null strings into empty ones.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// A struct that represents the DTO for media session info. This information is returned
    /// by the OnMediaSessionActive and OnMediaSessionStateChange callbacks.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class MediaSessionInfo : IEquatable<MediaSessionInfo>, ICopyable<MediaSessionInfo>
    {
        #region Public Properties

        /// <summary>
        /// Stays 0 unless a constructor assigns it.
        /// </summary>
        public uint ObjectId { get; } = 0;

        public string ObjectName { get; } = string.Empty;

        public MediaArchitectureType MediaArchitectureType { get; internal set; }

        public string MeetingId { get; internal set; } = string.Empty;

        public string MeetingUri { get; internal set; } = string.Empty;

        public string MeetingGuid { get; internal set; } = string.Empty;

        public VideoStreamLayoutAuthority VideoLayoutAuthority { get; internal set; }

        #endregion

        #region Construction and Destruction

        public MediaSessionInfo()
        {
        }

        [JsonConstructor]
        public MediaSessionInfo(uint objectId, string objectName, string meetingId, string meetingUri, string meetingGuid)
        {
            ObjectId = objectId;
            // Strings are stored as received, null included, unlike the copy constructor.
            ObjectName = objectName;
            MeetingId = meetingId;
            MeetingUri = meetingUri;
            MeetingGuid = meetingGuid;
        }

        #endregion

        #region Public Methods

        public MediaSessionInfo(MediaSessionInfo original)
        {
            // A null original leaves every property at its default.
            if (original == null)
                return;

            ObjectId = original.ObjectId;
            // Because null becomes empty, the copy of an instance holding a null string compares
            // unequal to it: string.Equals(null, "") is false.
            ObjectName = original.ObjectName ?? string.Empty;
            MeetingId = original.MeetingId ?? string.Empty;
            MeetingUri = original.MeetingUri ?? string.Empty;
            MeetingGuid = original.MeetingGuid ?? string.Empty;
            MediaArchitectureType = original.MediaArchitectureType;
            VideoLayoutAuthority = original.VideoLayoutAuthority;
        }

        public MediaSessionInfo DeepCopy()
        {
            return new MediaSessionInfo(this);
        }

        public bool Equals(MediaSessionInfo other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // The cheap numeric and enum fields are checked before the ordinal string comparisons.
            if (ObjectId != other.ObjectId)
                return false;
            if (MediaArchitectureType != other.MediaArchitectureType)
                return false;
            if (VideoLayoutAuthority != other.VideoLayoutAuthority)
                return false;
            if (!string.Equals(ObjectName, other.ObjectName))
                return false;
            if (!string.Equals(MeetingId, other.MeetingId))
                return false;
            if (VideoLayoutAuthority != other.VideoLayoutAuthority)
                return false;
            if (!string.Equals(MeetingUri, other.MeetingUri))
                return false;
            if (!string.Equals(MeetingGuid, other.MeetingGuid))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            // Non-MediaSessionInfo objects become null through as, which the typed Equals rejects.
            return Equals(obj as MediaSessionInfo);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The unchecked cast wraps large ids, so 4294967295 becomes -1.
                // MediaArchitectureType is left out of the hash, which still keeps equal instances
                // hashing alike.
                var hashCode = (int)ObjectId;
                hashCode = (hashCode * 397) ^ (ObjectName != null ? ObjectName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MeetingId != null ? MeetingId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MeetingUri != null ? MeetingUri.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MeetingGuid != null ? MeetingGuid.GetHashCode() : 0);
                // The enum adds its underlying integer value to the hash.
                hashCode = (hashCode * 397) ^ (int)VideoLayoutAuthority;
                return hashCode;
            }
        }

        public static bool operator ==(MediaSessionInfo left, MediaSessionInfo right)
        {
            if (ReferenceEquals(left, right)) return true;
            var left_obj = left as object;
            // A null left operand is handled here, so == never calls Equals on null.
            return left_obj != null && left.Equals(right);
        }

        public static bool operator !=(MediaSessionInfo left, MediaSessionInfo right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            // Only MeetingId is shown, and it can be null after the JSON constructor.
            return MeetingId;
        }

        #endregion
    }
}
