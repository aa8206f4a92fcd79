/*
 * Builds an OperatingSystemInfo from the .NET environment each time the property is read. It then
 * overwrites the name, release, edition and version with values from the Windows NT CurrentVersion
 * registry key where they are present. Any registry failure is swallowed, so the environment
 * values remain. Name goes through the whole property, so it repeats the registry read.
 */
using System;
using Microsoft.Win32;
using SeldaNix.Windows.Common.DTO;

namespace SeldaNix.Windows.Common.Utilities
{
    /// <summary>
    /// Reads the operating system's name, version and release.
    /// </summary>
    public static class OperatingSystemVersionUtility
    {
        private const string CurrentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        public static OperatingSystemInfo OperatingSystemInfo
        {
            get
            {
                // Is64Bit comes only from the environment, because the registry block never
                // changes it.
                var info = new OperatingSystemInfo
                {
                    Name = Environment.OSVersion.VersionString,
                    Version = Environment.OSVersion.Version,
                    Is64Bit = Environment.Is64BitOperatingSystem
                };

                try
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(CurrentVersionKey))
                    {
                        if (key != null)
                        {
                            // A ProductName that is missing or not a string keeps the
                            // environment's version string.
                            info.Name = key.GetValue("ProductName") as string ?? info.Name;
                            // A ReleaseId that is missing or not numeric makes TryParse leave
                            // releaseId at 0, so ReleaseId becomes 0 rather than staying unset.
                            int.TryParse(key.GetValue("ReleaseId") as string, out int releaseId);
                            info.ReleaseId = releaseId;
                            info.Edition = key.GetValue("EditionID") as string;
                            // The version is replaced only when both numbers are DWORDs and the
                            // build text parses. For example, major 10, minor 0, build "19045" and
                            // UBR 3448 give 10.0.19045.3448, and a missing UBR gives revision 0.
                            if (key.GetValue("CurrentMajorVersionNumber") is int major
                                && key.GetValue("CurrentMinorVersionNumber") is int minor
                                && int.TryParse(key.GetValue("CurrentBuildNumber") as string, out int build))
                            {
                                // The process's own version can be capped by its manifest; the registry is not.
                                info.Version = new Version(major, minor, build, key.GetValue("UBR") is int ubr ? ubr : 0);
                            }
                        }
                    }
                }
                catch
                {
                    // The environment's version stands when the registry cannot be read.
                }

                return info;
            }
        }

        /// <summary>
        /// The operating system's name.
        /// </summary>
        public static string Name => OperatingSystemInfo.Name;
    }
}
