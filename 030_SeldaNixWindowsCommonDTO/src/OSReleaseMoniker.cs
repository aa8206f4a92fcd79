namespace SeldaNix.Windows.Common.DTO
{
    /// <summary>
    /// Monikers for Windows releases
    /// https://en.wikipedia.org/wiki/Microsoft_Windows_version_history#Windows_10
    /// </summary>
    public enum OSReleaseMoniker
    {
        /// <summary>
        /// Zero is the fallback for any release not listed; each other value is its version number,
        /// year then month, e.g. 1903 for March 2019.
        /// </summary>
        Unknown = 0,
        FirstRelease = 1507,    // threshold 1
        November2015 = 1511,    // threshold 2
        Anniversary = 1607,     // Redstone 1
        Creators = 1703,        // Redstone 2
        FallCreators = 1709,    // Redstone 3
        April2018 = 1803,       // Redstone 4
        November2018 = 1809,    // Redstone 5
        May2019 = 1903,         // 19H1
        November2019 = 1909,    // 19H2
    }
}
