/*
 * Decides at start whether the installed .NET Framework is new enough. It takes the highest
 * release number listed for the full v4 profile and compares it with the 4.8 minimum. When the
 * release falls short, it logs the error and shows an error box before returning false.
 */
using System.Linq;
using System.Windows;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Windows.Common.Utilities;

namespace SeldaNix.Bootstrapper
{
    /// <summary>
    /// Checks that the .NET Framework the application is built for (4.8) is installed.
    /// </summary>
    internal static class DotNetVersionChecker
    {
        private const string FullProfile = @"v4\Full";

        /// <summary>
        /// The lowest release number of .NET Framework 4.8.
        /// </summary>
        private const int MinimumRelease = 528040;

        private static readonly ILogger Logger = new LazyLogger(nameof(DotNetVersionChecker));

        public static bool CheckDotNetVersion()
        {
            var release = GetInstalledRelease();
            if (release >= MinimumRelease)
            {
                return true;
            }

            Logger.Error($"The installed .NET Framework release [{release}] is older than 4.8 [{MinimumRelease}]");
            MessageBox.Show("This application needs the .NET Framework 4.8 or later.", Common.App.Config.ApplicationConstants.AppName, MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
        }

        private static int GetInstalledRelease()
        {
            // With no v4\Full entry, DefaultIfEmpty turns the empty sequence into 0, so the check
            // fails; entries 528040 and 0 give 528040, which passes.
            return DotNetVersionUtility.DotNetVersions.Where(version => version.Name == FullProfile).Select(version => version.Release).DefaultIfEmpty(0).Max();
        }
    }
}
