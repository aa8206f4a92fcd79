using System;
using System.Windows;
using Microsoft.Win32;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.Bootstrapper
{
    /// <summary>
    /// Checks that the .NET Framework the application is built for (4.8) is installed.
    /// </summary>
    internal static class DotNetVersionChecker
    {
        private const string FullSetupKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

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
            try
            {
                using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(FullSetupKey))
                {
                    return key?.GetValue("Release") is int release ? release : 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to read the installed .NET Framework release - {ex}");
                return 0;
            }
        }
    }
}
