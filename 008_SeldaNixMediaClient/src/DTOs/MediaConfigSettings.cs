using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// MediaConfigSettings represents the media configuration parameters that can be used for overriding the settings
    /// exposed by the media engine configuration file.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaConfigSettings : IEquatable<MediaConfigSettings>,
                                              ICopyable<MediaConfigSettings>
    {
        /// <summary>
        /// Defaults to an empty string so comparisons and hashing work without null checks on
        /// default instances.
        /// </summary>
        public string OverrideConfigXml { get; set; } = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MediaConfigSettings() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="configXml">The configuration XML</param>
        [JsonConstructor]
        public MediaConfigSettings(string configXml)
        {
            // The JSON parameter is named "configXml" while the property serializes as
            // "overrideConfigXml", so deserialization only fills this value when the incoming JSON
            // uses the "configXml" name.
            OverrideConfigXml = configXml ?? string.Empty;
        }

        /// <summary>
        /// Copy constructor. DO NOT DELETE!
        /// </summary>
        /// <param name="original">The original object to copy (may be null)</param>
        public MediaConfigSettings(MediaConfigSettings original)
        {
            if (original == null) { return; }

            // The copy stores an empty string when the original held null, so a copy may equal a
            // default instance even if the original does not.
            OverrideConfigXml = original.OverrideConfigXml ?? string.Empty;
        }

        /// <summary>
        /// Gets a deep copy of the specified message.
        /// </summary>
        /// <returns>The deep copy.</returns>
        public MediaConfigSettings DeepCopy()
        {
            return new MediaConfigSettings(this);
        }

        /// <summary>
        /// Compares the parameters for equality by value.
        /// </summary>
        /// <param name="other">The other set of settings</param>
        /// <returns></returns>
        public bool Equals(MediaConfigSettings other)
        {
            if (ReferenceEquals(other, null)) { return (false); }
            if (ReferenceEquals(this, other)) { return (true); }

            // This is an ordinal string comparison: XML that differs only in whitespace or
            // attribute order is unequal.
            return (string.Equals(OverrideConfigXml, other.OverrideConfigXml));
        }

        /// <summary>
        /// Overrides Object.Equals(). Uses the default equality defined by the
        /// interface.
        /// </summary>
        /// <param name="obj">The other object</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return (Equals(obj as MediaConfigSettings));
        }

        /// <summary>
        /// Gets the hashcode for an object state.
        /// </summary>
        /// <returns>The hashcode as an integer</returns>
        public override int GetHashCode()
        {
            // The null guard covers values assigned through the public setter, which does not
            // replace null.
            return OverrideConfigXml != null ? OverrideConfigXml.GetHashCode() : 0;
        }

        /// <summary>
        /// Determines whether the specified objects are equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(MediaConfigSettings left, MediaConfigSettings right)
        {
            if (ReferenceEquals(left, right)) { return (true); }

            // A null left with a non-null right is false; two nulls were already equal above.
            return (!ReferenceEquals(left, null) && (left.Equals(right)));
        }

        /// <summary>
        /// Determines whether the specified objects are not equal using the default comparison defined by IEquatable.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(MediaConfigSettings left, MediaConfigSettings right)
        {
            return (!(left == right));
        }
    }
}
