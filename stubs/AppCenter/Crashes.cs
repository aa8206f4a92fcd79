// Stand-in for Microsoft.AppCenter.Crashes.Crashes (AppCenter SDK crash service, not served by any
// registry): plain stand-in that keeps the enabled flag and sends no report.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>
    /// The crash service. No dump is collected and no report is sent; there is never a crash from a
    /// last session.
    /// </summary>
    public static class Crashes
    {
        private static volatile bool enabled = true;

        public static Task<bool> HasCrashedInLastSessionAsync() => Task.FromResult(false);

        public static Task<bool> IsEnabledAsync() => Task.FromResult(enabled);

        public static Task SetEnabledAsync(bool value)
        {
            enabled = value;
            return Task.FromResult(0);
        }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
        }
    }
}
