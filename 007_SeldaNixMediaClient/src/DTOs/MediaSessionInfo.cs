/*
 * Identifies a media session by an object id and name plus meeting id, URI and GUID strings, with
 * value equality over all five fields. Newtonsoft builds instances through the JSON constructor.
 * DeepCopy goes through the copy constructor, which turns null strings into empty ones. ObjectId
 * and ObjectName can only be set by a constructor, while the three meeting fields stay writable.
 */
using System;
using SeldaNix.Windows.Common;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// This member is not intended to be called outside of this namespace, and will be
    /// changing soon.
    /// </summary>
    /// <remarks>Media Session Information.
    /// </remarks>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class MediaSessionInfo
        : IEquatable<MediaSessionInfo>, ICopyable<MediaSessionInfo>
    {
        #region Constructors

        public MediaSessionInfo()
        {
        }

        /// <summary>
        /// Parameter names match the camelCase JSON keys so Newtonsoft can bind them; strings are
        /// stored as given, null included.
        /// </summary>
        [JsonConstructor]
        public MediaSessionInfo(UInt32 objectId, string objectName, string meetingId, string meetingUri, string meetingGuid)
        {
            ObjectId = objectId;
            ObjectName = objectName;
            MeetingId = meetingId;
            MeetingUri = meetingUri;
            MeetingGuid = meetingGuid;
        }

        public MediaSessionInfo(MediaSessionInfo original)
        {
            // A null source leaves every field at its default: ObjectId 0 and empty strings.
            if (original == null) return;
            ObjectId = original.ObjectId;
            // string.Copy gives a new string instance with the same text, and null becomes empty,
            // so a copy of an object with null fields compares unequal to its source.
            ObjectName = (original.ObjectName != null) ? string.Copy(original.ObjectName) : string.Empty;
            MeetingId = (original.MeetingId != null) ? string.Copy(original.MeetingId) : string.Empty;
            MeetingUri = (original.MeetingUri != null) ? string.Copy(original.MeetingUri) : string.Empty;
            MeetingGuid = (original.MeetingGuid != null) ? string.Copy(original.MeetingGuid) : string.Empty;
        }

        #endregion

        #region Properties

        public UInt32 ObjectId { get; }

        public string ObjectName { get; } = String.Empty;

        public string MeetingId { get; set; } = String.Empty;

        public string MeetingUri { get; set; } = String.Empty;

        public string MeetingGuid { get; set; } = String.Empty;
        #endregion

        #region Methods

        public MediaSessionInfo DeepCopy()
        {
            return new MediaSessionInfo(this);
        }

        #endregion

        #region IEquatable<T> Members

        /// <summary>
        /// Compares the fields in order with ordinal string equality and stops at the first
        /// difference; the overridden Equals and both operators route here.
        /// </summary>
        public bool Equals(MediaSessionInfo other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (!ObjectId.Equals(other.ObjectId)) return false;
            if (!String.Equals(ObjectName, other.ObjectName)) return false;
            if (!String.Equals(MeetingId, other.MeetingId)) return false;
            if (!String.Equals(MeetingUri, other.MeetingUri)) return false;
            if (!String.Equals(MeetingGuid, other.MeetingGuid)) return false;
            return true;
        }

        #endregion

        #region Public Object Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as MediaSessionInfo);
        }

        /// <summary>
        /// Folds the fields together with multiply-by-397 and XOR in unchecked arithmetic, with
        /// null strings counting as 0. The meeting fields are writable, so changing one alters the
        /// hash; an instance should not be changed while it sits in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (int) ObjectId;
                hashCode = (hashCode*397) ^ (ObjectName != null ? ObjectName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (MeetingId != null ? MeetingId.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (MeetingUri != null ? MeetingUri.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (MeetingGuid != null ? MeetingGuid.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion

        #region Operators

        public static bool operator ==(MediaSessionInfo left, MediaSessionInfo right)
        {
            if (ReferenceEquals(left, right)) return true;
            // The object cast avoids calling this operator again; a null left with a non-null
            // right gives false.
            return ((object)left != null) && left.Equals(right);
        }

        public static bool operator !=(MediaSessionInfo left, MediaSessionInfo right)
        {
            return !(left == right);
        }

        #endregion

        public override string ToString()
        {
            // Shows only the meeting id, so two sessions that differ in other fields print alike.
            return MeetingId;
        }
    }
}
