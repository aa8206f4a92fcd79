using System;

namespace SeldaNix.Windows.Common.DTO
{
    /// <summary>
    /// The operating system's name, version and Windows 10 release.
    /// </summary>
    public sealed class OperatingSystemInfo
    {
        public string Name { get; set; }

        public Version Version { get; set; }

        /// <summary>
        /// The release number, year then month (e.g. 1909); zero when the system reports none.
        /// </summary>
        public int ReleaseId { get; set; }

        public OSReleaseMoniker ReleaseMoniker =>
            Enum.IsDefined(typeof(OSReleaseMoniker), ReleaseId) ? (OSReleaseMoniker)ReleaseId : OSReleaseMoniker.Unknown;

        public bool Is64Bit { get; set; }

        /// <summary>
        /// The edition (e.g. Professional); null when the system reports none.
        /// </summary>
        public string Edition { get; set; }
    }
}
