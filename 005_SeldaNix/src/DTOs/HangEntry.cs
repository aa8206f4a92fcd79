using System;
using System.Collections.Generic;

namespace SeldaNix.DTOs
{
    /// <summary>
    /// Stores an info about a hang occurrence.
    /// </summary>
    public struct HangEntry
    {
        /// <summary>
        /// UTC time of the hang.
        /// </summary>
        public DateTime UtcTime;

        /// <summary>
        /// Local time of the hang.
        /// </summary>
        public DateTime LocalTime;

        /// <summary>
        /// List of hanging processes.
        /// </summary>
        public List<HangProcess> HangProcesses;

        /// <summary>
        /// Stored as one JSON line in the hang history. Renaming a field of HangEntry or
        /// HangProcess makes older lines load with that field at its default value.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(UtcTime)}: {UtcTime}," +
                $"{nameof(LocalTime)}: {LocalTime}," +
                $"{nameof(HangProcesses)}: {{{HangProcesses}}}";
        }
    }

    /// <summary>
    /// Stores an info about a hanging process.
    /// </summary>
    public struct HangProcess
    {
        /// <summary>
        /// ID of the process.
        /// </summary>
        public int ProcessId;

        /// <summary>
        /// Count of threads in all of the application windows.
        /// If at least one window has no any threads, this counter
        /// will be set to <c>-1</c>.
        /// </summary>
        public int ThreadsCount;

        /// <summary>
        /// Indicates whether a response from the process with the main window was received.
        /// </summary>
        public bool IsProcessResponding;

        /// <summary>
        /// Indicates whether the process main window is visible.
        /// </summary>
        public bool IsMainWindowVisible;

        /// <summary>
        /// ThreadsCount shows -1 when some window had no threads, so read it as a marker and not as
        /// a count.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(ProcessId)}: {ProcessId}," +
                $"{nameof(ThreadsCount)}: {ThreadsCount}," +
                $"{nameof(IsProcessResponding)}: {IsProcessResponding}," +
                $"{nameof(IsMainWindowVisible)}: {IsMainWindowVisible}";
        }
    }
}
