/*
 * Reads an installed library's version from a JSON file and compares two versions by major, minor
 * and build, ignoring revision.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// Video Effects Version Helper
    /// </summary>
    internal class VideoEffectsVersionHelper
    {
        // Return True if successfully read Version, false otherwise.
        internal static bool ReadVersion(string path, out Version version)
        {
            version = null;

            if (!File.Exists(path))
            {
                return false;
            }

            // Malformed JSON or a missing or unparsable "version" value throws here instead of
            // returning false.
            var versionString = JObject.Parse(File.ReadAllText(path))["version"].ToObject<string>();
            var parsed = new Version(versionString);

            // Version reports omitted parts as -1, so they are clamped to 0: "2.1" becomes
            // 2.1.0.0.
            version = new Version(parsed.Major, parsed.Minor,
                parsed.Build < 0 ? 0 : parsed.Build,
                parsed.Revision < 0 ? 0 : parsed.Revision);

            return true;
        }

        internal static bool CompareVersions(Version ver1, Version ver2)
        {
            if (null == ver1 && null == ver2)
            {
                return true;
            }

            if (null == ver1 || null == ver2)
            {
                return false;
            }

            return ver1.Major == ver2.Major &&
                ver1.Minor == ver2.Minor &&
                ver1.Build == ver2.Build;
        }
    }
}
