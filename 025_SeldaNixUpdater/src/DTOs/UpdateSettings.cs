/*
 * Describes the available application and library versions, with download URLs and exclusion
 * flags, for JSON (camelCase names such as "appUrl") and XML serialization. Each Version property
 * is hidden from the XML serializer, and a paired string property carries it instead. Getters turn
 * a null version into an empty string. Setters parse the text and keep the previous value when
 * parsing fails, so reading a document with a missing or malformed version never clears one
 * already set.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace SeldaNix.Updater.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class UpdateSettings
    {
        public string AppUrl { get; set; }

        [XmlIgnore]
        public Version AppVersion { get; set; }

        /// <summary>
        /// Setting "1.2.3" stores Version 1.2.3; "1" or "abc" fails Version.TryParse, because at
        /// least a major and a minor part are required, and leaves AppVersion unchanged.
        /// </summary>
        public string AppVersionString
        {
            get { return this.AppVersion != null ? this.AppVersion.ToString() : string.Empty; }
            set
            {
                if (Version.TryParse(value, out Version version))
                {
                    this.AppVersion = version;
                }
            }
        }

        public bool ExcludePersonifyLibrary { get; set; }

        public string PersonifyLibraryUrl { get; set; }

        [XmlIgnore]
        public Version PersonifyLibraryVersion { get; set; }

        /// <summary>
        /// Follows the same parse-or-keep rule as AppVersionString.
        /// </summary>
        public string PersonifyLibraryVersionString
        {
            get
            {
                return this.PersonifyLibraryVersion != null ? this.PersonifyLibraryVersion.ToString() : string.Empty;
            }
            set
            {
                if (Version.TryParse(value, out Version version))
                {
                    this.PersonifyLibraryVersion = version;
                }
            }
        }

        public bool ExcludeVerizonLibrary { get; set; }

        public string VerizonLibraryUrl { get; set; }

        [XmlIgnore]
        public Version VerizonLibraryVersion { get; set; }

        /// <summary>
        /// Follows the same parse-or-keep rule as AppVersionString.
        /// </summary>
        public string VerizonLibraryVersionString
        {
            get
            {
                return this.VerizonLibraryVersion != null ? this.VerizonLibraryVersion.ToString() : string.Empty;
            }
            set
            {
                if (Version.TryParse(value, out Version version))
                {
                    this.VerizonLibraryVersion = version;
                }
            }
        }

        public bool EnableDeltaUpdates { get; set; }
    }
}
