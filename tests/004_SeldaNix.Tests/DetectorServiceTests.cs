/*
 * Checks the detector's startup pieces without running the service. These are argument parsing
 * into the watcher's static role and process id, the log file name chosen for each role and the
 * lines it actually receives, and the checks on meeting ids and event links. The assembly-wide
 * attribute turns off parallel test runs, because tests here change static state such as
 * Watcher.Role and AppState and write to shared log files.
 */
using System;
using System.IO;
using SeldaNix.Common.App.Config;
using SeldaNix.Detector.Config;
using SeldaNix.Detector.Detector;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.Logging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeldaNix.Detector.Tests
{
    public class DetectorServiceTests
    {
        [Fact]
        public void Arguments_DecideWhetherAndInWhichRoleTheDetectorRuns()
        {
            // DetectorService.Run goes on with the role on true and App.OnStartup shuts down with
            // DetectorNotRun on false.
            try
            {
                // No arguments give the detector role.
                Assert.True(DetectorService.ParseArgs(new string[0]));
                Assert.Equal("Role.Detector", Watcher.Role);

                // Role.Watcher followed by pid and a number sets both the role and the process id.
                Assert.True(DetectorService.ParseArgs(new[] { "Role.Watcher", "pid", "1234" }));
                Assert.Equal("Role.Watcher", Watcher.Role);
                Assert.Equal(1234, Watcher.ProcessId);

                // Role.Watcher without a pid is refused.
                Assert.False(DetectorService.ParseArgs(new[] { "Role.Watcher" }));

                // An unknown word still runs, falling back to the detector role.
                Assert.True(DetectorService.ParseArgs(new[] { "unknown" }));
                Assert.Equal("Role.Detector", Watcher.Role);
            }
            finally
            {
                // Role and id are static, so they are put back even after a failed assert.
                Watcher.Role = "Role.Detector";
                Watcher.ProcessId = 0;
            }
        }

        [Fact]
        public void LogConfiguration_WatcherRoleFromApp_WritesTheWatcherLog()
        {
            // App passes "Watcher" or "Detector" as the role.
            Assert.Equal("SeldaNix-Win-Detector-Watcher.log", new DetectorLogConfiguration("Watcher").LoggingOutputFileName);
            Assert.Equal("SeldaNix-Win-Detector.log", new DetectorLogConfiguration("Detector").LoggingOutputFileName);

            // As App starts the watcher's logging: the named file under the log folder gets the lines.
            var configuration = new DetectorLogConfiguration("Watcher");
            // A fresh GUID makes the line unique, so output from an earlier run cannot satisfy the
            // check.
            var line = "watcher started " + Guid.NewGuid();
            var manager = new LoggerManager();
            manager.Initialize(configuration);
            new LazyLogger("App(1)").Info(line);
            // The file is read only after the manager is disposed.
            manager.Dispose();
            Assert.Contains(line, File.ReadAllText(Path.Combine(ApplicationConstants.BaseLogPath, "SeldaNix-Win-Detector-Watcher.log")));
        }

        [Fact]
        public void LaunchChecks_AcceptOnlyWellFormedMeetingsAndListedEventHosts()
        {
            // Here five digits pass and two do not; a four-character passcode passes and a
            // three-character one does not.
            Assert.True(Utils.IsValidMeetingId("12345", null));
            Assert.True(Utils.IsValidMeetingId("12345", "abcd"));
            Assert.False(Utils.IsValidMeetingId("12", null));
            Assert.False(Utils.IsValidMeetingId("12345", "abc"));

            // An event link passes only with https and a listed host.
            Assert.True(Utils.IsValidEventUrl("https://a.meetings.example/event/1"));
            Assert.False(Utils.IsValidEventUrl("https://other.example/event/1"));
            Assert.False(Utils.IsValidEventUrl("ftp://meetings.example/event/1"));
        }
    }
}
