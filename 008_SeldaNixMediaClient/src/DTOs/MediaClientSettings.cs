/*
 * Groups six settings sections into one object that serializes to JSON with camelCase names. Each
 * property setter turns null into a fresh default section, so after construction every section is
 * present. The copy constructor, which DeepCopy uses, rebuilds each section through that section's
 * own copy constructor. Equals, GetHashCode and the == and != operators compare the six sections
 * by value, and ToString lists them as bracketed name = value pairs.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaClientSettings: IEquatable<MediaClientSettings>, ICopyable<MediaClientSettings>
    {
        #region properties

        /// <summary>
        /// The setter replaces null with a new default instance, so assigning null resets this
        /// section instead of clearing it; the other five section properties follow the same rule.
        /// </summary>
        public MediaPlatformSettings MediaPlatformSettings
        {
            get { return mediaPlatformSettings; }
            set { mediaPlatformSettings = value ?? new MediaPlatformSettings(); }
        }

        public MediaFacadeSettings MediaFacadeSettings
        {
            get { return mediaFacadeSettings; }
            set { mediaFacadeSettings = value ?? new MediaFacadeSettings(); }
        }

        public MediaConfigFileSettings MediaConfigFileSettings
        {
            get { return mediaConfigFileSettings; }
            set { mediaConfigFileSettings = value ?? new MediaConfigFileSettings(); }
        }

        public MediaLogSettings MediaLogSettings
        {
            get { return mediaLogSettings; }
            set { mediaLogSettings = value ?? new MediaLogSettings(); }
        }

        public CrashHandlerSettings CrashHandlerSettings
        {
            get { return crashHandlerSettings; }
            set { crashHandlerSettings = value ?? new CrashHandlerSettings(); }
        }

        public DolbyNoiseReductionSettings DolbyNoiseReductionSettings
        {
            get { return dolbyNoiseReductionSettings; }
            set { dolbyNoiseReductionSettings = value ?? new DolbyNoiseReductionSettings(); }
        }

        #endregion

        #region data
        /// <summary>
        /// The fields start with default sections, so an object made by the parameterless
        /// constructor, or filled only partly from JSON, has no null section.
        /// </summary>
        private MediaPlatformSettings mediaPlatformSettings = new MediaPlatformSettings();
        private MediaFacadeSettings mediaFacadeSettings = new MediaFacadeSettings();
        private MediaConfigFileSettings mediaConfigFileSettings = new MediaConfigFileSettings();
        private MediaLogSettings mediaLogSettings = new MediaLogSettings();
        private CrashHandlerSettings crashHandlerSettings = new CrashHandlerSettings();
        private DolbyNoiseReductionSettings dolbyNoiseReductionSettings = new DolbyNoiseReductionSettings();
        #endregion

        #region constructors

        public MediaClientSettings()
        {
        }

        /// <summary>
        /// A null original returns early and keeps the default sections from the field
        /// initializers. Otherwise each section is copied through its copy constructor, so the new
        /// object shares no top-level section instance with the original.
        /// </summary>
        public MediaClientSettings(MediaClientSettings original)
        {
            if (original == null)
                return;

            MediaPlatformSettings = new MediaPlatformSettings(original.MediaPlatformSettings);
            MediaFacadeSettings = new MediaFacadeSettings(original.MediaFacadeSettings);
            MediaConfigFileSettings = new MediaConfigFileSettings(original.MediaConfigFileSettings);
            MediaLogSettings = new MediaLogSettings(original.MediaLogSettings);
            CrashHandlerSettings = new CrashHandlerSettings(original.CrashHandlerSettings);
            DolbyNoiseReductionSettings = new DolbyNoiseReductionSettings(original.dolbyNoiseReductionSettings);
        }

        #endregion

        #region ICopyable

        public MediaClientSettings DeepCopy()
        {
            return new MediaClientSettings(this);
        }

        #endregion

        #region IEquatable

        /// <summary>
        /// Returns false for null and true at once for the same instance. Otherwise it compares the
        /// sections in order with the static object.Equals, which treats two nulls as equal and
        /// otherwise calls the section's own Equals; it stops at the first mismatch.
        /// </summary>
        public bool Equals(MediaClientSettings other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (!Equals(MediaPlatformSettings, other.MediaPlatformSettings))
                return false;

            if (!Equals(MediaFacadeSettings, other.MediaFacadeSettings))
                return false;

            if (!Equals(MediaConfigFileSettings, other.MediaConfigFileSettings))
                return false;

            if (!Equals(MediaLogSettings, other.MediaLogSettings))
                return false;

            if (!Equals(CrashHandlerSettings, other.CrashHandlerSettings))
                return false;

            if (!Equals(DolbyNoiseReductionSettings, other.DolbyNoiseReductionSettings))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MediaClientSettings);
        }

        /// <summary>
        /// Folds the six section hashes left to right as hash = hash * 397 XOR next, inside an
        /// unchecked block so overflow wraps instead of throwing; two sections with hashes 2 and 3
        /// give 794 ^ 3 = 793. The result follows the current sections, so changing a section after
        /// storing the object in a hash-based collection can make it unfindable there.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (mediaPlatformSettings != null ? mediaPlatformSettings.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (mediaFacadeSettings != null ? mediaFacadeSettings.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (mediaConfigFileSettings != null ? mediaConfigFileSettings.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (mediaLogSettings != null ? mediaLogSettings.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (crashHandlerSettings != null ? crashHandlerSettings.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (dolbyNoiseReductionSettings != null ? dolbyNoiseReductionSettings.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Two nulls or the same instance compare equal. A null left with a non-null right gives
        /// false, and otherwise the value comparison in Equals decides, which also handles a null
        /// right.
        /// </summary>
        public static bool operator ==(MediaClientSettings left, MediaClientSettings right)
        {
            if (ReferenceEquals(left, right))
                return true;
            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(MediaClientSettings left, MediaClientSettings right)
        {
            return !(left == right);
        }

        #endregion

        #region ToString

        /// <summary>
        /// Lists DolbyNoiseReductionSettings before CrashHandlerSettings, and each section's text
        /// comes from that section's own ToString.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(MediaPlatformSettings)} = [{MediaPlatformSettings}], " +
                   $"{nameof(MediaFacadeSettings)} = [{MediaFacadeSettings}], " +
                   $"{nameof(MediaConfigFileSettings)} = [{MediaConfigFileSettings}], " +
                   $"{nameof(MediaLogSettings)} = [{MediaLogSettings}], " +
                   $"{nameof(DolbyNoiseReductionSettings)} = [{DolbyNoiseReductionSettings}], " +
                   $"{nameof(CrashHandlerSettings)} = [{CrashHandlerSettings}]";
        }
        #endregion
    }
}
