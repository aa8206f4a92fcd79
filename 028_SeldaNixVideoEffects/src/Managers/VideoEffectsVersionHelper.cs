/*
 * Reads the installed module version from a JSON file and compares versions while ignoring the
 * revision.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace SeldaNix.VideoEffects.Managers
{
    class VideoEffectsVersionHelper
    {
        internal static bool ReadVersion(string path, out Version version)
        {
            version = null;
            // A missing file is the only not-installed case reported without an exception;
            // unreadable JSON or a missing version property throws to the caller.
            if (!File.Exists(path))
            {
                return false;
            }

            string jsonString = File.ReadAllText(path);
            JObject jroot = JObject.Parse(jsonString);

            Version tempVersion = new Version(jroot["version"].ToObject<string>());
            // Missing parts become zero, so a file holding 2.1 yields 2.1.0.0.
            version = new Version(tempVersion.Major, tempVersion.Minor, tempVersion.Build >= 0 ? tempVersion.Build : 0,
                tempVersion.Revision >= 0 ? tempVersion.Revision : 0);
            return true;
        }

        /// <summary>
        /// Compares two instances of version - we don't have to compare revision build numbers
        /// </summary>
        /// <param name="ver1"></param>
        /// <param name="ver2"></param>
        /// <returns></returns>
        internal static bool CompareVersions(Version ver1, Version ver2)
        {
            if (ver1 == null && ver2 == null)
            {
                return true;
            }

            if (ver1 == null || ver2 == null)
            {
                return false;
            }

            return ver1.Major == ver2.Major && ver1.Minor == ver2.Minor && ver1.Build == ver2.Build;
        }
    }
}
