/*
 * Drives DiagnosticsPackage the way the React host does: a ReactInstanceManager is built over the
 * package, and its context is created and resumed. Module methods are then called by name with
 * JArray arguments. The tests check what ends up on disk: the log written through LoggerManager,
 * the crash and hang history saved under the user's local data folder, and the bridge and Redux
 * event files. Those event files are written by the two TraceEventLoggerManager instances that the
 * package is given. Module calls return values, often JSON strings that the tests parse with
 * Newtonsoft.Json.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative;
using SeldaNix.Common.App.Config;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.DTOs;
using SeldaNix.Logging.Core;
using SeldaNix.Utilities;
using Xunit;

namespace SeldaNix.Diagnostics.Tests
{
    /// <summary>
    /// Each test does the React host's part: the package's modules in a context, called by name.
    /// </summary>
    public sealed class DiagnosticsPackageTests : IDisposable
    {
        private const string LoggerModule = "LoggerManagerNativeComponent";

        /// <summary>
        /// Static, so every test in the class shares one data folder; the static constructor points
        /// XDG_DATA_HOME at it before any test runs.
        /// </summary>
        private static readonly string DataHome = Path.Combine(Path.GetTempPath(), "seldanix-006-data-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Per-instance folder for the log and event files; Dispose removes it, along with the data
        /// folder, after each test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "seldanix-006-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs once, before any instance exists, so the variable is in place before the first test
        /// touches the crash or hang history.
        /// </summary>
        static DiagnosticsPackageTests()
        {
            // The crash and hang history live under the user's local data folder: a temporary one here.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
        }

        public void Dispose()
        {
            foreach (var path in new[] { folder, DataHome })
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
        }

        /// <summary>
        /// CreateReactContext followed by OnResume brings the modules up as a running host would;
        /// each test ends the host with OnDestroy.
        /// </summary>
        private ReactInstanceManager StartHost(DiagnosticsPackage package)
        {
            var host = new ReactInstanceManager(new[] { package });
            host.CreateReactContext();
            host.OnResume();
            return host;
        }

        private DiagnosticsPackage CreatePackage(LoggerManager loggerManager)
        {
            // Both trace managers share this configuration; the output file name is a full path
            // under the folder, and redux.log is where the Redux recorder's lines are read from.
            var configuration = new LoggingConfiguration { LoggingOutputDirectory = folder, LoggingOutputFileName = Path.Combine(folder, "redux.log") };
            return new DiagnosticsPackage(loggerManager, new TraceEventLoggerManager(configuration), new TraceEventLoggerManager(configuration));
        }

        [Fact]
        public void LogLevelSetThroughTheModuleChangesWhatIsWrittenToTheLogFile()
        {
            var loggerManager = new LoggerManager();
            loggerManager.Initialize(new LoggingConfiguration
            {
                IsLoggingEnabled = true,
                LoggingProvider = "LOG4NET",
                LoggingRepository = "tests-006",
                LogToFile = true,
                LogToConsole = false,
                LoggingOutputDirectory = folder,
                LoggingOutputFileName = "app.log",
                LoggingLevel = LogLevel.Info
            });
            var host = StartHost(CreatePackage(loggerManager));

            // The level is Info here, so this debug call is dropped; setLogLevel then takes the
            // lowercase name "debug" and lowers the threshold for the calls after it.
            host.Invoke(LoggerModule, "debug", new JArray("hidden debug"));
            host.Invoke(LoggerModule, "info", new JArray("shown info"));
            host.Invoke(LoggerModule, "setLogLevel", new JArray("debug"));
            host.Invoke(LoggerModule, "debug", new JArray("shown debug"));
            // log takes a numeric level and a message. At the Debug threshold, 35000 is written
            // and labelled "JS:35000" in the line, while 20000 is not written. The
            // DoesNotContain("hidden") check covers both dropped lines.
            host.Invoke(LoggerModule, "log", new JArray(35000, "script level"));
            host.Invoke(LoggerModule, "log", new JArray(20000, "hidden script level"));
            // getLogLevel answers with a JSON string whose Name field is the upper-case level
            // name, which is parsed in the last assert.
            var level = host.Invoke(LoggerModule, "getLogLevel", new JArray());
            // The host is torn down and the manager disposed before app.log is read.
            host.OnDestroy();
            loggerManager.Dispose();

            var text = File.ReadAllText(Path.Combine(folder, "app.log"));
            Assert.Contains("| Javascript | --> shown info", text);
            Assert.Contains("shown debug", text);
            Assert.Contains("JS:35000 | Javascript | --> script level", text);
            Assert.DoesNotContain("hidden", text);
            Assert.Equal("DEBUG", JObject.Parse((string)level.Value)["Name"]);
        }

        [Fact]
        public void CrashAndHangHistoryAreReadBackThroughTheModuleAndCleared()
        {
            var crashes = new CrashHistory
            {
                new CrashEntry { FileName = "recent.dmp", IsRecentCrashDump = true },
                new CrashEntry { FileName = "older.dmp", IsRecentCrashDump = false }
            };
            // Save writes to the history's default location under the user data folder, which the
            // static constructor redirected to DataHome.
            crashes.Save();
            var hangs = new HangHistory
            {
                new HangEntry { HangProcesses = new List<HangProcess> { new HangProcess { ProcessId = 42, ThreadsCount = -1 } } }
            };
            hangs.Save();
            var loggerManager = new LoggerManager();
            // An empty configuration is enough here, because this test checks only the history
            // files and not app.log.
            loggerManager.Initialize(new LoggingConfiguration());
            var host = StartHost(CreatePackage(loggerManager));

            // Only the entry flagged IsRecentCrashDump comes back from the recent crash history.
            var recent = JArray.Parse((string)host.Invoke(LoggerModule, "getRecentCrashHistory", new JArray()).Value);
            var hang = JArray.Parse((string)host.Invoke(LoggerModule, "getHangHistory", new JArray()).Value);
            host.Invoke(LoggerModule, "clearRecentCrashHistory", new JArray());
            host.Invoke(LoggerModule, "clearHangHistory", new JArray());
            var recentAfter = JArray.Parse((string)host.Invoke(LoggerModule, "getRecentCrashHistory", new JArray()).Value);
            var hangAfter = JArray.Parse((string)host.Invoke(LoggerModule, "getHangHistory", new JArray()).Value);
            // Reloaded from disk after clearing: recent.dmp is still saved but no longer flagged
            // recent, and older.dmp is no longer in the file.
            var kept = new CrashHistory();
            kept.Load();
            host.OnDestroy();
            loggerManager.Dispose();

            Assert.StartsWith(DataHome, ApplicationConstants.BaseDataPath);
            Assert.Equal("recent.dmp", (string)recent.Single()["FileName"]);
            Assert.Equal(42, (int)hang.Single()["HangProcesses"][0]["ProcessId"]);
            Assert.Empty(recentAfter);
            Assert.Empty(hangAfter);
            Assert.Equal(new[] { "recent.dmp" }, kept.Select(entry => entry.FileName));
            Assert.False(kept[0].IsRecentCrashDump);
        }

        [Fact]
        public async Task ReduxAndBridgeEventsRecordedThroughTheModulesLandInTheirFilesAndClose()
        {
            var loggerManager = new LoggerManager();
            loggerManager.Initialize(new LoggingConfiguration());
            var package = CreatePackage(loggerManager);
            var host = StartHost(package);

            // configure takes a settings object whose shouldAppend and fileName fields match the
            // arguments of TraceEventLogSettings.
            host.Invoke("ReactBridgeEventLoggerModule", "configure", new JArray(new JObject { ["shouldAppend"] = false, ["fileName"] = "bridge.log" }));
            host.Invoke("ReactBridgeEventLoggerModule", "writeEvent", new JArray("bridge started"));
            // writeEvents takes one array of event objects, and each one is written as timestamp |
            // id | --> value, so this event becomes "t3 | 3 | --> call".
            host.Invoke("ReactBridgeEventLoggerModule", "writeEvents", new JArray { new JArray(new JObject { ["id"] = 3, ["timestamp"] = "t3", ["value"] = "call" }) });
            var bridgeClosed = host.Invoke("ReactBridgeEventLoggerModule", "close", new JArray());
            host.Invoke("ReduxRecorderModule", "record", new JArray("{\"type\":\"JOIN\"}"));
            // A whitespace-only record writes nothing, so redux.log ends up with exactly one line.
            host.Invoke("ReduxRecorderModule", "record", new JArray("  "));
            // close returns a pending result; both Tasks are awaited before the files are read,
            // and the bridge's close result is true.
            var reduxClosed = host.Invoke("ReduxRecorderModule", "close", new JArray());

            await Task.WhenAll(bridgeClosed.Task, reduxClosed.Task);
            var bridge = File.ReadAllLines(Path.Combine(folder, "bridge.log"));
            var redux = File.ReadAllLines(Path.Combine(folder, "redux.log"));
            host.OnDestroy();
            loggerManager.Dispose();

            Assert.True((bool)bridgeClosed.Value);
            Assert.EndsWith(" | 0 | --> bridge started", bridge[0]);
            Assert.Equal("t3 | 3 | --> call", bridge[1]);
            Assert.EndsWith(" | 0 | --> {\"type\":\"JOIN\"}", redux.Single());
        }
    }
}
