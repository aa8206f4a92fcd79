namespace SeldaNix.MediaClient.DTOs
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Defines the <see cref="CrashHandlerSettings"/>
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CrashHandlerSettings: IEquatable<CrashHandlerSettings>, ICopyable<CrashHandlerSettings>
    {        
        /// <summary>
        /// Defines the crashDumpSettings
        /// </summary>
        private CrashDumpSettings crashDumpSettings = new CrashDumpSettings();

        /// <summary>
        /// Defines the crashReporterSettings
        /// </summary>
        private CrashReporterSettings crashReporterSettings = new CrashReporterSettings();

        /// <summary>
        /// Gets or sets a value indicating whether EnableExceptionHandling
        /// </summary>
        public bool EnableExceptionHandling
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CrashDumpSettings
        /// </summary>
        public CrashDumpSettings CrashDumpSettings
        {
            get
            {
                return crashDumpSettings;
            }
            set
            {
                // A null from JSON or a caller becomes a default instance, so GetHashCode and
                // ToString can read these sub-settings without null checks.
                crashDumpSettings = value ?? new CrashDumpSettings();
            }
        }

        /// <summary>
        /// Gets or sets the CrashReporterSettings
        /// </summary>
        public CrashReporterSettings CrashReporterSettings
        {
            get
            {
                return crashReporterSettings;
            }
            set
            {
                crashReporterSettings = value ?? new CrashReporterSettings();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrashHandlerSettings"/> class.
        /// </summary>
        public CrashHandlerSettings()
        {            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrashHandlerSettings"/> class.
        /// </summary>
        /// <param name="enableExceptionHandling">The <see cref="bool"/></param>
        /// <param name="crashDumpSettings">The <see cref="CrashDumpSettings"/></param>
        /// <param name="crashReporterSettings">The <see cref="CrashReporterSettings"/></param>
        [JsonConstructor]
        public CrashHandlerSettings(bool enableExceptionHandling, 
                                    CrashDumpSettings crashDumpSettings, 
                                    CrashReporterSettings crashReporterSettings)
        {
            EnableExceptionHandling = enableExceptionHandling;
            // The constructor goes through the property setters so the null-to-default rule also
            // applies to JSON input that leaves these objects out.
            CrashDumpSettings = crashDumpSettings;
            CrashReporterSettings = crashReporterSettings;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrashHandlerSettings"/> class.
        /// </summary>
        /// <param name="original">The <see cref="CrashHandlerSettings"/></param>
        public CrashHandlerSettings(CrashHandlerSettings original)
        {
            if (original == null) { return; }
            EnableExceptionHandling = original.EnableExceptionHandling;
            // Both sub-settings are copied through their copy constructors so the new instance
            // shares no mutable state with the source.
            CrashDumpSettings = new CrashDumpSettings(original.crashDumpSettings);
            CrashReporterSettings = new CrashReporterSettings(original.CrashReporterSettings);
        }

        /// <summary>
        /// The DeepCopy
        /// </summary>
        /// <returns>The <see cref="CrashHandlerSettings"/></returns>
        public CrashHandlerSettings DeepCopy()
        {
            return new CrashHandlerSettings(this);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The <see cref="CrashHandlerSettings"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(CrashHandlerSettings other)
        {
            if (ReferenceEquals(other, null)) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            if (EnableExceptionHandling != other.EnableExceptionHandling) { return false; }
            if (!Equals(CrashDumpSettings, other.CrashDumpSettings)) { return false; }
            return Equals(CrashReporterSettings, other.CrashReporterSettings);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="obj">The <see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as CrashHandlerSettings);
        }

        /// <summary>
        /// The GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = EnableExceptionHandling.GetHashCode();
                // Each field is multiplied by 397 before the next is XORed in, so the same values
                // in a different order give a different hash.
                hashCode = (hashCode * 397) ^ CrashDumpSettings.GetHashCode();
                hashCode = (hashCode * 397) ^ CrashReporterSettings.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The ==
        /// </summary>
        /// <param name="left">The <see cref="CrashHandlerSettings"/></param>
        /// <param name="right">The <see cref="CrashHandlerSettings"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(CrashHandlerSettings left, CrashHandlerSettings right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        /// <summary>
        /// The !=
        /// </summary>
        /// <param name="left">The <see cref="CrashHandlerSettings"/></param>
        /// <param name="right">The <see cref="CrashHandlerSettings"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(CrashHandlerSettings left, CrashHandlerSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            return $"{nameof(EnableExceptionHandling)} = {EnableExceptionHandling}, {nameof(CrashDumpSettings)} = {CrashDumpSettings}, {nameof(CrashReporterSettings)} = {CrashReporterSettings}";
        }
    }
}
