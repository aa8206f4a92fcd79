/*
 * Settings objects for the Rdc exchange, each serialized by Newtonsoft.Json with camelCase
 * property names and each offering a copy constructor and a DeepCopy that calls it.
 * RdcGrantSettings holds an identifier, two ControlGrantStatusType values and download and upload
 * URLs. RdcRequestSettings holds an identifier and a clipboard access flag. Passing null to any
 * copy constructor returns an object in the same state the parameterless constructor gives.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// CoordinateConvertionParameters.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CoordinateConvertionParameters
    {
        public CoordinateConvertionParameters()
        {
        }

        public CoordinateConvertionParameters(CoordinateConvertionParameters original)
        {
            if (original == null)
            {
                return;
            }

        }

        /// <summary>
        /// DeepCopy builds a new instance through the copy constructor; this class declares no
        /// members, so the new instance has nothing to receive.
        /// </summary>
        public CoordinateConvertionParameters DeepCopy() => new CoordinateConvertionParameters(this);
    }

    /// <summary>
    /// RdcGrantSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class RdcGrantSettings
    {
        /// <summary>
        /// The string members start as empty rather than null, so a default-built object, or one
        /// deserialized from JSON that lacks these keys, still returns non-null strings.
        /// </summary>
        public string Guid { get; set; } = string.Empty;

        public ControlGrantStatusType Status { get; set; }

        public ControlGrantStatusType ClipboardStatus { get; set; }

        public string DownloadUrl { get; set; } = string.Empty;

        public string UploadUrl { get; set; } = string.Empty;

        public RdcGrantSettings()
        {
        }

        public RdcGrantSettings(RdcGrantSettings original)
        {
            if (original == null)
            {
                return;
            }

            // The strings are immutable, so assigning them is enough to keep the copy independent
            // of the original.
            Guid = original.Guid;
            Status = original.Status;
            ClipboardStatus = original.ClipboardStatus;
            DownloadUrl = original.DownloadUrl;
            UploadUrl = original.UploadUrl;

        }

        public RdcGrantSettings DeepCopy() => new RdcGrantSettings(this);
    }

    /// <summary>
    /// RdcRequestSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class RdcRequestSettings
    {
        public string Guid { get; set; } = string.Empty;

        public bool ClipboardAccess { get; set; }

        public RdcRequestSettings()
        {
        }

        public RdcRequestSettings(RdcRequestSettings original)
        {
            if (original == null)
            {
                return;
            }

            // Both members are copied as they are; a null Guid set on the original stays null on
            // the copy.
            Guid = original.Guid;
            ClipboardAccess = original.ClipboardAccess;

        }

        public RdcRequestSettings DeepCopy() => new RdcRequestSettings(this);
    }
}
