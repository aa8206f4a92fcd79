/*
 * Caches one record per window handle, pairing the wrapper with its process, so repeated lookups
 * for the same handle return the same record object. Records whose window no longer exists are
 * purged during a lookup, at most about once per second.
 */
namespace SeldaNix.WindowTracking.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    using SeldaNix.MediaClient.Utilities;

    public static class HWNDWrapperCachingExtensions
    {
        #region Constants

        private const int ValidationInterval = 1000;

        #endregion

        #region Static Fields

        private static readonly Stopwatch LastValidationTime = Stopwatch.StartNew();

        private static readonly Dictionary<nint, Record> Records = new Dictionary<nint, Record>();

        #endregion

        public class Record
        {
            public HWNDWrapper HWNDWrapper { get; set; }

            public Process Process { get; set; }
        }

        #region Public Methods and Operators

        public static Record GetCacheRecord(this HWNDWrapper hwndWrapper)
        {
            // The purge is lazy and runs only inside a lookup once more than ValidationInterval ms
            // have passed. For example, a lookup at 1200 ms purges and restarts the clock, and one
            // at 1500 ms does not purge.
            if (LastValidationTime.ElapsedMilliseconds > ValidationInterval)
            {
                Records.RemoveWhere(keyValue => !keyValue.Value.HWNDWrapper.IsWindow);
                LastValidationTime.Restart();
            }

            var key = hwndWrapper.HWND;
            if (!Records.TryGetValue(key, out Record record))
            {
                // Process is read from the wrapper only when the record is created. Later lookups
                // for the same handle return this stored record, even when a different wrapper
                // instance is passed.
                record = new Record { HWNDWrapper = hwndWrapper, Process = hwndWrapper.Process };
                Records.Add(key, record);
            }

            return record;
        }

        #endregion
    }
}
