/*
 * Checks that EntryPoint's private static DeleteDiagnosticsFiles removes diagnostics files older
 * than the configured age. The test points Settings.Default at a fresh temporary tree and creates
 * files with set last-write times. It then invokes the method by reflection and polls for the
 * result, because the cleanup runs on a task it does not wait for. With a limit of 7 days, files 8
 * days old are expected to be gone and files 6 days old to remain; an old file with another
 * extension also remains.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using SeldaNix.MediaClient.Server.Properties;
using Xunit;

namespace SeldaNix.MediaClient.Server.Tests
{
    public class DiagnosticsCleanupTests
    {
        [Fact]
        public void FilesOlderThanTheConfiguredAgeAreDeletedAtStart()
        {
            // The GUID in "N" format makes the root unique, so runs never share files.
            string root = Path.Combine(Path.GetTempPath(), "014-diagnostics-" + Guid.NewGuid().ToString("N"));
            string logs = Directory.CreateDirectory(Path.Combine(root, "Logs")).FullName;
            string dumps = Directory.CreateDirectory(Path.Combine(root, "CrashDumps")).FullName;
            try
            {
                // The configuration that EntryPoint builds first reads these settings.
                Settings.Default.ApplicationBaseDataPath = root;
                Settings.Default.LoggingOutputDirectory = logs;
                Settings.Default.MediaCrashDumpOutputDirectory = dumps;
                Settings.Default.MaxDiagnosticsFileAgeInDays = 7;

                // These ages straddle the 7-day limit, at 8 days over it and 6 days under it.
                DateTime old = DateTime.Now.AddDays(-8);
                DateTime recent = DateTime.Now.AddDays(-6);
                string oldLog = Touch(logs, "old.log", old);
                string oldDec = Touch(logs, "old.dec", old);
                string oldDump = Touch(dumps, "old.dmp", old);
                // Old enough, but its extension is not among those the cleanup deletes, so it must
                // survive.
                string oldOther = Touch(logs, "old.txt", old);
                string recentLog = Touch(logs, "recent.log", recent);
                string recentDump = Touch(dumps, "recent.dmp", recent);

                // The target is null because the method is static, and the argument array is null
                // because it takes no parameters.
                typeof(EntryPoint).GetMethod("DeleteDiagnosticsFiles", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

                // The cleanup runs on a task that Main does not wait for; *.dmp files go last.
                var watch = Stopwatch.StartNew();
                // Polling stops once the old dump is gone, since dumps are deleted last, or after
                // 20 seconds. In the latter case the assertions below report which file remained.
                while (File.Exists(oldDump) && watch.Elapsed < TimeSpan.FromSeconds(20))
                {
                    Thread.Sleep(50);
                }

                Assert.False(File.Exists(oldLog));
                Assert.False(File.Exists(oldDec));
                Assert.False(File.Exists(oldDump));
                Assert.True(File.Exists(oldOther));
                Assert.True(File.Exists(recentLog));
                Assert.True(File.Exists(recentDump));
            }
            finally
            {
                // Recursive delete removes both subdirectories and any files left in them.
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Writes the file first and then sets its last-write time. In the reverse order, the write
        /// would reset the time to the current moment.
        /// </summary>
        private static string Touch(string directory, string name, DateTime lastWriteTime)
        {
            string path = Path.Combine(directory, name);
            File.WriteAllText(path, name);
            File.SetLastWriteTime(path, lastWriteTime);
            return path;
        }
    }
}
