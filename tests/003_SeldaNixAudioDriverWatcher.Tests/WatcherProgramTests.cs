/*
 * Checks the audio driver watcher's command-line behaviour by calling its entry point through
 * reflection, in this process. Each test then reads the log text that run added and the state of a
 * named manual-reset event. A test resets the event, starts a short or long sleep process when
 * something must be watched, runs Main with the arguments, and asserts on that run's part of the
 * log. The instance owns the event handle and releases it when xUnit disposes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SeldaNix.Common.App.Config;
using Xunit;

namespace SeldaNix.AudioDriver.Watcher.Tests
{
    /// <summary>
    /// Calls the watcher's Main in this process (the shared event is a named event, which Mono
    /// shares within a process only) and reads what it logged.
    /// </summary>
    public class WatcherProgramTests : IDisposable
    {
        /// <summary>
        /// Used only as an opaque name. The watcher must open the same name for the tests to see
        /// its signal.
        /// </summary>
        const string SharedEventName = "E260E2E6-1B56-4835-A202-F69A51FF8E09";

        /// <summary>
        /// Manual reset keeps the event set once the watcher signals it, so WaitOne(0) afterward
        /// sees it without waiting.
        /// </summary>
        readonly EventWaitHandle sharedEvent = new EventWaitHandle(false, EventResetMode.ManualReset, SharedEventName);

        public void Dispose() => sharedEvent.Dispose();

        /// <summary>
        /// Runs Main and gives what it added to this process's watcher log.
        /// </summary>
        static string RunWatcher(params string[] args)
        {
            // Snapshot of the log before the run; the log's length at this point is cut off the
            // later read, leaving only the new text.
            var before = ReadLog();
            // Main is found through the assembly that holds LogConfiguration and gets the argument
            // array as its single parameter. Invoke runs it on this thread and returns when it
            // does.
            typeof(LogConfiguration).Assembly.EntryPoint.Invoke(null, new object[] { args });
            return ReadLog().Substring(before.Length);
        }

        static string ReadLog()
        {
            var folder = new DirectoryInfo(ApplicationConstants.BaseLogPath);
            // Takes the most recently written watcher log whose name carries this process's id, or
            // nothing if the log folder is absent.
            var file = folder.Exists
                ? folder.GetFiles($"SeldaNix-Win-AudioWatcher-*[{Process.GetCurrentProcess().Id}].log").OrderBy(f => f.LastWriteTimeUtc).LastOrDefault()
                : null;
            if (file == null)
            {
                return string.Empty;
            }
            // Shared read, write and delete access lets the file be read while the logger still
            // has it open.
            using (var reader = new StreamReader(new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void WatchedProcessExitDisablesTheDriverAndSetsTheSharedEvent()
        {
            sharedEvent.Reset();
            // A one-second sleep exits on its own, and the watcher logs this as an abnormal exit
            // before disabling the driver and setting the event.
            using (var watched = Process.Start(new ProcessStartInfo("sleep", "1") { UseShellExecute = false }))
            {
                // The -pid: flag and the id are passed as separate arguments.
                var log = RunWatcher("-pid:", watched.Id.ToString());

                Assert.True(watched.HasExited);
                Assert.Contains($"Watch for process ({watched.Id}) command is received", log);
                Assert.Contains("Watch for process: start watching...", log);
                Assert.Contains("Watch for process: application has exited abnormally...", log);
                Assert.Contains("Watch for process: disable audio driver", log);
                Assert.Contains("Event has been reset", log);
                Assert.True(sharedEvent.WaitOne(0));
            }
        }

        [Fact]
        public void ResetSetsTheSharedEvent()
        {
            sharedEvent.Reset();

            var log = RunWatcher("-reset");

            Assert.Contains("Reset event command received", log);
            Assert.True(sharedEvent.WaitOne(0));
            Assert.DoesNotContain("Watch for process", log);
        }

        [Fact]
        public void ResetBeforeWatchEndsTheWatchAtOnceWithoutDisabling()
        {
            sharedEvent.Reset();
            // A thirty-second sleep is still running when Main returns, which shows that the
            // reset, not a process exit, ended the watch. The finally block kills it so it does
            // not outlive the test.
            using (var watched = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false }))
            {
                try
                {
                    // Here -reset comes before -pid:, so the watch ends successfully at once and
                    // the driver is never disabled.
                    var log = RunWatcher("-reset", "-pid:", watched.Id.ToString());

                    Assert.False(watched.HasExited);
                    Assert.Contains("Watch for process: operation completed successfully...", log);
                    Assert.DoesNotContain("disable audio driver", log);
                }
                finally
                {
                    watched.Kill();
                }
            }
        }

        [Fact]
        public void NoArgumentsLogsTheUsageWarning()
        {
            var log = RunWatcher();

            Assert.Contains("Command arguments are expected: [-pid: number] [-reset]", log);
        }
    }
}
