/*
 * Holds the application's identity, file-system paths, version data and run-mode flags as a
 * JSON-serializable record, and offers three ways to copy it. The copy constructor and DeepCopy
 * both turn null strings into string.Empty, clone AppVersion and deep-copy LocalizationDetails.
 * ShallowCopy instead shares every reference with the source. AppFileVersion is shared by
 * reference in all three copy paths.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    public sealed class ApplicationDetails
    {
        #region Properties

        [JsonProperty(PropertyName = "appId")]
        public int AppId { get; set; }

        [JsonProperty(PropertyName = "appPath")]
        public string AppPath { get; set; }

        [JsonProperty(PropertyName = "appDirectory")]
        public string AppDirectory { get; set; }

        [JsonProperty(PropertyName = "appFileName")]
        public string AppFileName { get; set; }

        [JsonProperty(PropertyName = "appName")]
        public string AppName { get; set; }

        [JsonProperty(PropertyName = "appInstallerType")]
        public AppInstallerType AppInstallerType { get; set; }

        [JsonProperty(PropertyName = "dataPath")]
        public string DataPath { get; set; }

        [JsonProperty(PropertyName = "logPath")]
        public string LogPath { get; set; }

        [JsonProperty(PropertyName = "resourcePath")]
        public string ResourcePath { get; set; }

        [JsonProperty(PropertyName = "contentCapturerPath")]
        public string ContentCapturerPath { get; set; }

        [JsonProperty(PropertyName = "wwwResourcesPath")]
        public string WWWResourcesPath { get; set; }

        [JsonProperty(PropertyName = "avoidWindowFiltering")]
        public bool AvoidWindowFiltering { get; set; }

        [JsonProperty(PropertyName = "isAppVersionOverride")]
        public bool IsAppVersionOverride { get; set; }

        [JsonProperty(PropertyName = "appVersion")]
        public Version AppVersion { get; set; }

        [JsonProperty(PropertyName = "appFileVersion")]
        public FileVersionInfo AppFileVersion { get; set; }

        [JsonProperty(PropertyName = "vdiMode")]
        public bool VdiMode { get; set; }

        [JsonProperty(PropertyName = "localizationDetails")]
        public LocalizationDetails LocalizationDetails { get; set; }

        [JsonProperty(PropertyName = "isDebugMode")]
        public bool IsDebugMode { get; set; }

        [JsonProperty(PropertyName = "isBundleMode")]
        public bool IsBundleMode { get; set; }

        #endregion

        #region Constructors

        public ApplicationDetails()
        {
        }

        /// <summary>
        /// Builds a copy of original whose strings, version and localization data are its own. A
        /// null original leaves every property at its default, the same as the parameterless
        /// constructor.
        /// </summary>
        public ApplicationDetails(ApplicationDetails original)
        {
            if (original == null)
            {
                return;
            }

            AppId = original.AppId;
            // Null strings become string.Empty, so a copy never has a null path or name even when
            // the source did. For example, a null LogPath is copied as "".
            AppPath = original.AppPath is null ? string.Empty : string.Copy(original.AppPath);
            AppDirectory = original.AppDirectory is null ? string.Empty : string.Copy(original.AppDirectory);
            AppFileName = original.AppFileName is null ? string.Empty : string.Copy(original.AppFileName);
            AppName = original.AppName is null ? string.Empty : string.Copy(original.AppName);
            DataPath = original.DataPath is null ? string.Empty : string.Copy(original.DataPath);
            LogPath = original.LogPath is null ? string.Empty : string.Copy(original.LogPath);
            ResourcePath = original.ResourcePath is null ? string.Empty : string.Copy(original.ResourcePath);
            ContentCapturerPath = original.ContentCapturerPath is null ? string.Empty : string.Copy(original.ContentCapturerPath);
            WWWResourcesPath = original.WWWResourcesPath is null ? string.Empty : string.Copy(original.WWWResourcesPath);
            VdiMode = original.VdiMode;
            AppInstallerType = original.AppInstallerType;
            AvoidWindowFiltering = original.AvoidWindowFiltering;
            IsAppVersionOverride = original.IsAppVersionOverride;
            // Version.Clone gives the copy its own Version object. A null AppVersion stays null.
            AppVersion = (Version)original.AppVersion?.Clone();
            // The FileVersionInfo object is shared with original, not cloned.
            AppFileVersion = original.AppFileVersion;
            // LocalizationDetails is copied through its own DeepCopy, or left null when the source
            // has none.
            LocalizationDetails = original.LocalizationDetails?.DeepCopy();
            IsDebugMode = original.IsDebugMode;
            IsBundleMode = original.IsBundleMode;
        }

        #endregion

        /// <summary>
        /// Makes a shallow copy of this class.
        /// </summary>
        /// <returns>A shallow copy of this data.</returns>
        public ApplicationDetails ShallowCopy()
        {
            // MemberwiseClone copies every field as it is, so AppVersion, AppFileVersion and
            // LocalizationDetails stay shared with this instance.
            return (ApplicationDetails)MemberwiseClone();
        }

        /// <summary>
        /// Makes a deep copy of this class.
        /// </summary>
        /// <returns>A deep copy of this data.</returns>
        public ApplicationDetails DeepCopy()
        {
            // MemberwiseClone first copies every field, and the assignments below then replace the
            // string, version and localization members. Members that are not reassigned keep the
            // cloned values. These include WWWResourcesPath, VdiMode, AppInstallerType and
            // AppFileVersion. As a result, a null WWWResourcesPath stays null here, while the copy
            // constructor turns it into string.Empty.
            var data = (ApplicationDetails)MemberwiseClone();
            data.AppId = AppId;
            data.AppPath = AppPath is null ? string.Empty : string.Copy(AppPath);
            data.AppDirectory = AppDirectory is null ? string.Empty : string.Copy(AppDirectory);
            data.AppFileName = AppFileName is null ? string.Empty : string.Copy(AppFileName);
            data.AppName = AppName is null ? string.Empty : string.Copy(AppName);
            data.DataPath = DataPath is null ? string.Empty : string.Copy(DataPath);
            data.LogPath = LogPath is null ? string.Empty : string.Copy(LogPath);
            data.ResourcePath = ResourcePath is null ? string.Empty : string.Copy(ResourcePath);
            data.ContentCapturerPath = ContentCapturerPath is null ? string.Empty : string.Copy(ContentCapturerPath);
            data.AvoidWindowFiltering = AvoidWindowFiltering;
            data.IsAppVersionOverride = IsAppVersionOverride;
            // Cloning keeps the copy's AppVersion apart from this one, so changing either does not
            // affect the other. Null stays null.
            data.AppVersion = (Version)AppVersion?.Clone();
            // The copy's localization data comes from LocalizationDetails.DeepCopy, or is null
            // when this instance has none.
            data.LocalizationDetails = LocalizationDetails?.DeepCopy();
            data.IsDebugMode = IsDebugMode;
            data.IsBundleMode = IsBundleMode;
            return data;
        }
    }
}
