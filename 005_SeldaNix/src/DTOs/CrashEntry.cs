using System;

namespace SeldaNix.DTOs
{
    /// <summary>
    /// Stores an info about a crash occurrence.
    /// </summary>
    public struct CrashEntry
    {
        /// <summary>
        /// UTC time of the crash.
        /// </summary>
        public DateTime UtcTime;

        /// <summary>
        /// Local time of the crash.
        /// </summary>
        public DateTime LocalTime;

        /// <summary>
        /// Name of the crash dump file.
        /// </summary>
        public string FileName;

        /// <summary>
        /// Indicates whether crash dump is a dump of the last session.
        /// </summary>
        public bool IsRecentCrashDump;

        /// <summary>
        /// Field names are the JSON keys in the crash history file. Renaming a field makes older
        /// lines load with that field at its default value.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(UtcTime)}: {UtcTime}," +
                $"{nameof(LocalTime)}: {LocalTime}," +
                $"{nameof(IsRecentCrashDump)}: {{{IsRecentCrashDump}}}";
        }
    }
}
