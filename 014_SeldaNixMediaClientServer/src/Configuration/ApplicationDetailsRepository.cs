/*
 * Gathers facts about the running program: process id, the entry assembly's location split into
 * full path, directory, file name and bare name, the assembly version, and the operating system's
 * file version info with its product name and version. The parameterless and version-override
 * constructors read these live through LoadValues. The override constructor then replaces
 * AppVersion when given a non-null Version and flags the override. The copy constructor instead
 * takes every value from another IApplicationDetailsRepository. Setters are private, so values are
 * fixed once construction ends, and the class serializes to JSON with camel-case property names.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <inheritdoc cref="IApplicationDetailsRepository" />
    /// <summary>
    /// This repository encapsulates details about the application.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    internal sealed class ApplicationDetailsRepository: IApplicationDetailsRepository
    {
        #region Public Methods
        /// <summary>
        /// Default constructor
        /// </summary>
        public ApplicationDetailsRepository()
        {
            // Fills every property from the current process and entry assembly, with no version
            // override.
            LoadValues();
        }

        /// <summary>
        /// Constructor with optional application version override
        /// </summary>
        /// <param name="versionOverride"></param>
        public ApplicationDetailsRepository(Version versionOverride)
        {
            LoadValues();
            // Runs after LoadValues so that an override replaces the assembly version read there;
            // a null override keeps the assembly version and leaves IsAppVersionOverriden false.
            SetAppVersion(versionOverride);
        }

        public ApplicationDetailsRepository(IApplicationDetailsRepository original)
        {
            // A null source returns at once, leaving every property at its type default: null
            // strings, an AppId of 0 and a false override flag.
            if (original == null) return;
            
            this.AppId                 = original.AppId;
            this.AppPath               = original.AppPath;
            this.AppDirectory          = original.AppDirectory;
            this.AppFileName           = original.AppFileName;
            this.AppName               = original.AppName;
            // Cloning gives the copy its own Version object rather than the source's; a null
            // source version stays null through the ?. operator.
            this.AppVersion            = (Version)original.AppVersion?
                .Clone();
            this.IsAppVersionOverriden = original.IsAppVersionOverriden;
            this.AppFileVersion        = original.AppFileVersion;
            this.ProductName           = original.ProductName;
            this.ProductVersion        = original.ProductVersion;                        
        }
        #endregion

        #region Public Properties
        /// <inheritdoc />
        public int AppId { get; private set; }

        /// <inheritdoc />
        public string AppPath { get; private set; }

        /// <inheritdoc />
        public string AppDirectory { get; private set; }

        /// <inheritdoc />
        public string AppFileName { get; private set; }

        /// <inheritdoc />
        public string AppName { get; private set; }

        /// <inheritdoc />
        public bool IsAppVersionOverriden { get; private set; }

        /// <inheritdoc />
        public Version AppVersion { get; private set; }

        /// <inheritdoc />
        public FileVersionInfo AppFileVersion { get; private set; }

        /// <inheritdoc />
        public string ProductName { get; private set; }

        /// <inheritdoc />
        public string ProductVersion { get; private set; }
        #endregion

        #region Private Methods
        /// <summary>
        /// Load all the values used by the repository
        /// </summary>
        private void LoadValues()
        {
            // All path properties below derive from this one location; for example
            // C:\Apps\Media.exe gives directory C:\Apps, file name Media.exe and name Media.
            var appLocation      = Assembly.GetEntryAssembly()?.Location ?? string.Empty;
            AppId                = Process.GetCurrentProcess().Id;
            AppPath              = Path.GetFullPath(appLocation);
            AppDirectory         = Path.GetDirectoryName(appLocation);
            AppFileName          = Path.GetFileName(appLocation);
            AppName              = Path.GetFileNameWithoutExtension(appLocation);
            AppVersion           = Assembly.GetEntryAssembly().GetName().Version;
            AppFileVersion       = FileVersionInfo.GetVersionInfo(appLocation);
            // The product name and version come from the executable's version resource, and each
            // falls back to an empty string when it has no value.
            ProductName          = AppFileVersion?.ProductName ?? string.Empty;
            ProductVersion       = AppFileVersion?.ProductVersion ?? string.Empty;
        }

        /// <summary>
        /// Sets application version (and marks version as having been overridden)
        /// </summary>
        /// <param name="version">the version to be set, may be <c>null</c></param>
        private void SetAppVersion(Version version)
        {
            // Only a non-null version sets the flag, so IsAppVersionOverriden is true exactly when
            // AppVersion came from the override.
            if (version != null)
            {
                AppVersion            = version;
                IsAppVersionOverriden = true;
            }
        }
        #endregion
    }
}
