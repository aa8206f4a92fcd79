/*
 * Builds a new list of installed .NET Framework versions on every read of DotNetVersions, by
 * walking the NDP setup key under HKLM. Each subkey named with a leading "v" is read for a Version
 * value, and so is each of its own subkeys. One framework can therefore give several entries, such
 * as "v4\Client" and "v4\Full". A key without a string Version adds nothing, and a missing Release
 * or SP reads as zero. An exception ends the walk quietly and returns the entries gathered so far.
 */
using System.Collections.ObjectModel;
using Microsoft.Win32;
using SeldaNix.Windows.Common.DTO;

namespace SeldaNix.Windows.Common.Utilities
{
    /// <summary>
    /// Reads the installed .NET Framework versions from the framework setup keys.
    /// </summary>
    public static class DotNetVersionUtility
    {
        private const string SetupKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";

        public static Collection<DotNetVersion> DotNetVersions
        {
            get
            {
                var versions = new Collection<DotNetVersion>();
                try
                {
                    using (var setupKey = Registry.LocalMachine.OpenSubKey(SetupKey))
                    {
                        // A missing setup key gives an empty array, so the result is an empty
                        // collection rather than an error.
                        foreach (string name in setupKey?.GetSubKeyNames() ?? new string[0])
                        {
                            // The check is case-sensitive, so only lowercase names such as v4 are
                            // read.
                            if (!name.StartsWith("v"))
                            {
                                continue;
                            }

                            using (var versionKey = setupKey.OpenSubKey(name))
                            {
                                AddVersion(versions, name, versionKey);
                                // From 4 on, the versions stand in the profile subkeys ("Client", "Full").
                                foreach (string profile in versionKey.GetSubKeyNames())
                                {
                                    using (var profileKey = versionKey.OpenSubKey(profile))
                                    {
                                        AddVersion(versions, $@"{name}\{profile}", profileKey);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // What was read before the failure is returned.
                }

                return versions;
            }
        }

        private static void AddVersion(Collection<DotNetVersion> versions, string name, RegistryKey key)
        {
            // The pattern accepts only a string Version, so a missing or non-string value skips
            // the key. Release and SP must be integer values, or zero is stored.
            if (key?.GetValue("Version") is string version)
            {
                versions.Add(new DotNetVersion
                {
                    Name = name,
                    Version = version,
                    Release = key.GetValue("Release") is int release ? release : 0,
                    ServicePack = key.GetValue("SP") is int servicePack ? servicePack : 0
                });
            }
        }
    }
}
