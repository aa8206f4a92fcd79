/*
 * Reports facts about the host machine, the current user and the installed runtimes as JSON-named
 * properties. Most are static and are read fresh on every get from System.Environment, registry
 * keys or helper utilities, so two reads can differ. MachineGuid is the exception: it is read once
 * when the type initializes and then cached. AllowOnlyFipsAlgorithms is the only instance
 * property. Both registry readers catch every exception and fall back to an empty string, so
 * callers get "" rather than an error when a key or value is missing or unreadable.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using Newtonsoft.Json;
using SeldaNix.ApplicationCore.Utilities;
using Win32Common = SeldaNix.Windows.Common;

namespace SeldaNix.ApplicationCore.DTOs
{
    [Serializable]
    public sealed class SystemDetails
    {
        #region Properties

        /// <summary>
        /// Windows machine guid unique identify this windows OS host 
        /// </summary>
        [JsonProperty(PropertyName = "machineGuid")]
        public static string MachineGuid { get; } = GetMachineGuid();


        [JsonProperty(PropertyName = "machineName")]
        public static string MachineName
        {
            get
            {
                return System.Environment.MachineName;
            }
        }

        [JsonProperty(PropertyName = "userDomainName")]
        public static string UserDomainName
        {
            get
            {
                return System.Environment.UserDomainName;
            }
        }

        [JsonProperty(PropertyName = "userName")]
        public static string UserName
        {
            get
            {
                return System.Environment.UserName;
            }
        }

        [JsonProperty(PropertyName = "friendlyUserName")]
        public static string FriendlyUserName
        {
            get
            {
                // The friendly name is looked up again on every read, with true passed through to
                // GetUserFriendlyName.
                return Win32Common.Utilities.UserInfoUtility.GetUserFriendlyName(true);
            }
        }

        [JsonProperty(PropertyName = "osVersion")]
        public static Win32Common.DTO.OperatingSystemInfo OSVersion
        {
            get
            {
                return Win32Common.Utilities.OperatingSystemVersionUtility.OperatingSystemInfo;
            }
        }

        [JsonProperty(PropertyName = "dotNetVersions")]
        public static Collection<Win32Common.DTO.DotNetVersion> DotNetVersions
        {
            get
            {
                return Win32Common.Utilities.DotNetVersionUtility.DotNetVersions;
            }
        }

        [JsonProperty(PropertyName = "dotNetCoreVersion")]
        public static string DotNetCoreVersion
        {
            get
            {
                return GetDotNetCoreVersion();
            }
        }

        /// <summary>
        /// Unlike the other members this is an instance property, so it can only be read through a
        /// SystemDetails object.
        /// </summary>
        [JsonProperty(PropertyName = "allowOnlyFipsAlgorithms")]
        public bool AllowOnlyFipsAlgorithms
        {
            get
            {
                return System.Security.Cryptography.CryptoConfig.AllowOnlyFipsAlgorithms;
            }
        }

        [JsonProperty(PropertyName = "clrVersion")]
        public static Version CLRVersion
        {
            get
            {
                return System.Environment.Version;
            }
        }

        [JsonProperty(PropertyName = "myDocumentsFolderPath")]
        public static string MyDocumentsFolderPath
        {
            get
            {
                // Environment.SpecialFolder.Personal resolves to the same folder as MyDocuments.
                return System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        [JsonProperty(PropertyName = "myPicturesFolderPath")]
        public static string MyPicturesFolderPath
        {
            get
            {
                return System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
        }

        [JsonProperty(PropertyName = "myVideosFolderPath")]
        public static string MyVideosFolderPath
        {
            get
            {
                return System.Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            }
        }

        [JsonProperty(PropertyName = "webViewRuntimeDetails")]
        public static WebViewRuntimeDetails WebViewRuntimeDetails
        {
            get
            {
                // Each read creates a new builder and a new WebViewRuntimeDetails, so the result
                // reflects the runtime state at that moment.
                return new WebViewRuntimeDetailsBuilder().Build();
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Reads the MachineGuid value under HKLM\Software\Microsoft\Cryptography. A missing key, a
        /// missing value, a non-string value or any access error all end as string.Empty.
        /// </summary>
        static string GetMachineGuid()
        {
            string machineGuid = null;
            try
            {
                using (var regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Cryptography"))
                {
                    if (regKey != null)
                    {
                        // The string.Empty default covers a key that exists without a MachineGuid
                        // value. A non-string value makes the cast throw, and the catch below
                        // absorbs that.
                        machineGuid = (string)regKey.GetValue("MachineGuid", string.Empty);
                    }
                }
            }
            catch
            {
                // when reading the machine ID fails, an empty string is returned
            }
            // machineGuid is still null when the key is absent or an exception occurred, and the
            // coalesce turns both cases into string.Empty.
            return machineGuid ?? string.Empty;
        }

        /// <summary>
        /// Reads the Version value of the x64 dotnet shared host key. It returns string.Empty when
        /// the key is absent, the value is missing or reading fails.
        /// </summary>
        static string GetDotNetCoreVersion()
        {
            try
            {
                using (var regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\dotnet\Setup\InstalledVersions\x64\sharedhost"))
                {
                    if (regKey != null)
                    {
                        return (string)regKey.GetValue("Version", string.Empty);
                    }
                }
            }
            catch
            {
                // ignore
            }
            return string.Empty;
        }

        #endregion
    }
}
