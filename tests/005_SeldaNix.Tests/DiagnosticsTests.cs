/*
 * Exercises the logging stack end to end against real files in a temporary folder. LoggerManager
 * is initialized from a LoggingConfiguration, and a LazyLogger writes through it.
 * TraceEventLoggerManager writes, clears and reopens an event file, and SavableList round-trips
 * entries through a file. xUnit creates a new instance for each test, so each test gets its own
 * folder, and Dispose deletes that folder and everything in it afterwards.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SeldaNix.Diagnostics.DTOs;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.DTOs;
using SeldaNix.Logging;
using SeldaNix.Logging.Core;
using SeldaNix.Utilities;
using Xunit;

namespace SeldaNix.Diagnostics.Tests
{
    public sealed class DiagnosticsTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps tests and concurrent runs from sharing files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "seldanix-005-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LoggerManagerInitializesLog4NetFromConfigurationAndWritesItsLogFile()
        {
            var manager = new LoggerManager();
            manager.Initialize(new LoggingConfiguration
            {
                IsLoggingEnabled = true,
                LoggingProvider = "log4net",
                LoggingRepository = "tests-005",
                LogToFile = true,
                LogToConsole = false,
                LoggingOutputDirectory = folder,
                LoggingOutputFileName = "app.log",
                LoggingLevel = LogLevel.Info
            });

            // Created with no reference to the manager, so these lines reach app.log only because
            // Initialize ran first; "Tests" is the name that appears in each written line.
            var logger = new LazyLogger("Tests");
            // Info is the configured level, so this Debug line is dropped; after SetLogLevel
            // lowers the level to Debug, the later Debug line is written.
            logger.Debug("hidden line");
            logger.Info("first line");
            manager.SetLogLevel(LogLevel.Debug);
            logger.Debug("debug line");
            var level = manager.Level;
            // The manager is disposed before app.log is read, and the last assert checks that
            // disposing leaves IsInitialized false.
            manager.Dispose();

            var text = File.ReadAllText(Path.Combine(folder, "app.log"));
            Assert.Equal(LogLevel.Debug, level);
            Assert.Contains("| Tests | --> first line", text);
            Assert.Contains("debug line", text);
            Assert.DoesNotContain("hidden line", text);
            Assert.False(manager.IsInitialized);
        }

        [Fact]
        public void LoggerManagerWithLoggingDisabledInstallsDisabledFacadeAtLevelOff()
        {
            using (var manager = new LoggerManager())
            {
                manager.Initialize(new LoggingConfiguration { IsLoggingEnabled = false, LoggingProvider = "TRACE" });
                manager.SetLogLevel(LogLevel.Debug);

                Assert.True(manager.IsInitialized);
                Assert.IsType<DisabledLoggerFacade>(manager.LoggerFacade);
                Assert.Equal(LogLevel.Off, manager.Level);
            }
        }

        [Fact]
        public async Task TraceEventLoggerManagerWritesEventsClearsAndTruncatesOnReopenWithoutAppend()
        {
            var manager = new TraceEventLoggerManager(new LoggingConfiguration { LoggingOutputDirectory = folder });
            manager.TraceSettings = new TraceEventLogSettings(shouldAppend: false, fileName: "events.log");
            var file = Path.Combine(folder, "events.log");

            // The null entry in the collection writes no line: written[1] is already the plain
            // string, which gets id 0 and a timestamp prefix that the test does not pin down.
            await manager.WriteAsync(new TraceEventCollection { new TraceEventData(7, "t0", "opened"), null });
            await manager.WriteAsync("plain");
            await manager.CloseAsync();
            var written = File.ReadAllLines(file);

            // Clear empties the file in place, leaving it present but with no text.
            manager.Clear();
            var cleared = File.ReadAllText(file);

            await manager.WriteAsync("one");
            // With shouldAppend false, writing after Close reopens the file and truncates it, so
            // "one" is lost and "two" is the only line left.
            manager.Close();
            await manager.WriteAsync("two");
            manager.Dispose();

            Assert.Equal("t0 | 7 | --> opened", written[0]);
            Assert.EndsWith(" | 0 | --> plain", written[1]);
            Assert.Equal(string.Empty, cleared);
            Assert.Single(File.ReadAllLines(file));
            Assert.EndsWith("--> two", File.ReadAllLines(file)[0]);
        }

        [Fact]
        public void SavableListSavesOneLinePerEntryAndLoadSkipsBrokenLines()
        {
            var file = Path.Combine(folder, "crash.history");
            var history = new SavableList<CrashEntry>(file)
            {
                new CrashEntry { FileName = "a.dmp", IsRecentCrashDump = true },
                new CrashEntry { FileName = "b.dmp" }
            };
            history.Save();
            // Adds a line that is not JSON after the saved entries; Load has to skip it and still
            // return both entries in their saved order.
            File.AppendAllText(file, "{ not json" + Environment.NewLine);

            var loaded = new SavableList<CrashEntry>(file);
            loaded.Load();

            Assert.Equal(new[] { "a.dmp", "b.dmp" }, loaded.ConvertAll(entry => entry.FileName));
            Assert.True(loaded[0].IsRecentCrashDump);
            // A whitespace-only path is rejected by the constructor itself.
            Assert.Throws<ArgumentException>(() => new SavableList<CrashEntry>(" "));
        }
    }
}
