/*
 * Keeps one process-wide timestamp in whole milliseconds, set by Start and compared by Elapsed
 * under a shared lock. Before any Start the stored value is 0, so Elapsed returns true for any
 * ordinary interval.
 */
using System;

namespace SeldaNix.Detector
{
    internal static class Stopwatch
    {
        static readonly object ObjectLocker = new object();
        private static long latestUpdate = 0;

        public static void Start()
        {
            lock (ObjectLocker)
            {
                latestUpdate = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            }
        }

        public static bool Elapsed(TimeSpan interval)
        {
            lock (ObjectLocker)
            {
                var time = DateTime.Now;
                // The test is strictly greater: after Start, a check 1000 ms later with a
                // one-second interval gives false, and 1001 ms gives true.
                return ((time.Ticks / TimeSpan.TicksPerMillisecond) - latestUpdate) > interval.TotalMilliseconds;
            }
        }
    }
}
