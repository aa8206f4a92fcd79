/*
 * Holds a platform type, a user agent and an app version, serialized as camelCase JSON and
 * compared by value over all three fields. Every constructor and the copy path turn null strings
 * into empty ones, so UserAgent and AppVersion are non-null unless a caller later sets null
 * through the public setters. DeepCopy goes through the copy constructor.
 */
using System;
using System.ComponentModel;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;


namespace SeldaNix.MediaClient.DTOs
{

    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaPlatformSettings : IEquatable<MediaPlatformSettings>, ICopyable<MediaPlatformSettings>
    {
        #region Properties
        public MediaPlatformType MediaPlatformType { get; set; }

        /// <summary>
        /// With Populate, Json.NET assigns the empty-string default when the property is absent
        /// from the JSON.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string UserAgent { get; set; } = string.Empty;

        [DefaultValue("")]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string AppVersion { get; set; } = string.Empty;
        #endregion


        #region Constructors
        public MediaPlatformSettings()
        {
        }

        /// <summary>
        /// Json.NET builds instances through this constructor, matching parameters to the camelCase
        /// JSON names; null strings become empty.
        /// </summary>
        [JsonConstructor]
        public MediaPlatformSettings(MediaPlatformType mediaPlatformType, string userAgent, string appVersion)
        {
            MediaPlatformType = mediaPlatformType;
            UserAgent = userAgent ?? string.Empty;
            AppVersion = appVersion ?? string.Empty;
        }

        public MediaPlatformSettings(MediaPlatformSettings original)
        {
            // A null original leaves the default enum value and empty strings.
            if (original == null) return;
            MediaPlatformType = original.MediaPlatformType;
            UserAgent = original.UserAgent ?? string.Empty;
            AppVersion = original.AppVersion ?? string.Empty;
        }
        #endregion


        #region Public API

        public MediaPlatformSettings DeepCopy()
        {
            return new MediaPlatformSettings(this);
        }

        public bool Equals(MediaPlatformSettings other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;

            if (MediaPlatformType != other.MediaPlatformType) return false;
            // string.Equals here is ordinal and case-sensitive, so user agents differing only in
            // case are unequal.
            if (!string.Equals(UserAgent, other.UserAgent)) return false;
            return string.Equals(AppVersion, other.AppVersion);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MediaPlatformSettings);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (int)MediaPlatformType;
                // The multiplier 397 spreads each field's hash, and the unchecked block lets the
                // products wrap instead of throwing.
                hashCode = (hashCode*397) ^ (UserAgent != null ? UserAgent.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (AppVersion != null ? AppVersion.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(MediaPlatformSettings left, MediaPlatformSettings right)
        {
            // Equal references, including two nulls, give true; a null left alone gives false;
            // otherwise Equals handles a null right.
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(left, null)) return false;

            return left.Equals(right);
        }

        public static bool operator !=(MediaPlatformSettings left, MediaPlatformSettings right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof(MediaPlatformType)} = {MediaPlatformType}, {nameof(UserAgent)} = {UserAgent}, {nameof(AppVersion)} = {AppVersion}";
        }
        #endregion
    }

}
