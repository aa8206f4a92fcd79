/*
 * Caches one record per process ID, holding the process and its name, so callers can reuse the
 * name without querying the process again. Records for processes that have exited are purged
 * during a lookup, at most about once per second.
 */
namespace SeldaNix.WindowTracking.Extensions
{
    using System.Collections.Generic;
    using System.Diagnostics;

    using SeldaNix.MediaClient.Utilities;

    public static class ProcessCachingExtensions
    {
        #region Constants

        private const int ValidationInterval = 1000;

        #endregion

        #region Static Fields

        private static readonly Stopwatch LastValidationTime = Stopwatch.StartNew();

        private static readonly Dictionary<int, Record> Records = new Dictionary<int, Record>();

        #endregion

        #region Public Methods and Operators

        public static Record GetCacheRecord(this Process process)
        {
            // The purge is lazy and runs only inside a lookup once more than ValidationInterval ms
            // have passed since the last purge.
            if (ProcessCachingExtensions.LastValidationTime.ElapsedMilliseconds > ValidationInterval)
            {
                ProcessCachingExtensions.Records.RemoveWhere(keyValue => keyValue.Value.Process.HasExited);
                ProcessCachingExtensions.LastValidationTime.Restart();
            }

            var key = process.Id;
            if (!ProcessCachingExtensions.Records.TryGetValue(key, out Record record))
            {
                // The name is captured once, when the record is created. A later call with another
                // Process object that has the same Id gets this earlier record and its original
                // Process.
                record = new Record { Process = process, ProcessName = process.ProcessName };
                ProcessCachingExtensions.Records.Add(key, record);
            }

            return record;
        }

        #endregion

        public class Record
        {
            public Process Process { get; set; }

            public string ProcessName { get; set; }
        }
    }
}
