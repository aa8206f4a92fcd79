/*
 * Keeps a detector process and a watcher process running by having each one watch the other. When
 * a watcher has no partner, it starts a short-lived helper copy of the executable. The helper
 * launches the real partner and exits with that partner's process id as its exit code. The watcher
 * then waits on the partner and starts the cycle again when the partner exits. Static state set by
 * DetectorService (Role, ProcessId, ProcessFileName) decides the first step. A ten-minute restart
 * window and the exception manager decide when to stop.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SeldaNix.Detector.Detector
{
    public sealed class Watcher
    {
        static readonly ILogger Logger = new LazyLogger(string.Format("Watcher({0})", Process.GetCurrentProcess().Id));

        public static string Role { get; set; } = Utils.Detector;

        static bool exiting = false;
        static int processId = 0;
        static DetectorExceptionManager detectorExceptionManager;
        static Process keepAliveProcess;
        /// <summary>
        /// Holds the times of recent restarts. SortedSet makes Min the oldest entry, and two
        /// identical DateTime.Now values count only once.
        /// </summary>
        static readonly SortedSet<DateTime> RestartHistory = new SortedSet<DateTime>();

        public static int ProcessId { get => processId; set => processId = value; }

        public static string ProcessFileName { get; set; }

        public static void KeepAlive()
        {
            // The exception manager's callback launches the executable with "exit" and ends this
            // process, using the new process id as the exit code.
            detectorExceptionManager = new DetectorExceptionManager(Role, Logger, () => LaunchAndExit("exit"), AppDomain.CurrentDomain);
            try
            {
                while (true)
                {
                    Logger.Debug($"Loop iteration started {ProcessId}");

                    // Checked only at the top of each pass, so Stop takes effect after the process
                    // being watched has exited.
                    if (exiting)
                    {
                        Logger.Info("exiting received");
                        return;
                    }

                    if (ProcessId == 0)
                    {
                        Logger.Info("Detector with Role = " + Role + " run Watcher Instance");

                        // The trailing space separates the command from the pid. Example: the
                        // detector with pid 4120 starts "<Watcher> launchwatcherandexit 4120", and
                        // the helper's Run then starts "<Watcher> pid 4120".
                        string role = Role.Equals(Utils.Detector) ? "launchwatcherandexit " : "launchdetectorandexit ";

                        var watcherProcess = Process.Start(ProcessFileName, Utils.Watcher + (" " + role) + Process.GetCurrentProcess().Id);
                        if (null == watcherProcess)
                        {
                            Logger.Error("Detector could not create Detector with Watcher role");
                            break;
                        }

                        watcherProcess.WaitForExit();

                        // The helper's exit code is used as the id of the partner it started. Exit
                        // code 0 is taken to mean that no partner exists.
                        if (watcherProcess.ExitCode == 0)
                        {
                            Logger.Info("Detector watcherProcess.ExitCode=0, return");
                            return;
                        }
                        else
                        {
                            // Start supervised process
                            keepAliveProcess = Process.GetProcessById(watcherProcess.ExitCode);
                        }
                    }
                    else
                    {
                        Logger.Debug($"ProcessId != 0. Get process by id {ProcessId}");
                        // Reset after one use, so later passes go through the helper and start a
                        // new partner instead of attaching again to the process that died.
                        keepAliveProcess = Process.GetProcessById(ProcessId);
                        // ReSharper disable once RedundantAssignment
                        ProcessId = 0;
                    }

                    var index = keepAliveProcess.Id;
                    Logger.Info($"Start watching for process with id: {index}");

                    // Wait for process to exit
                    keepAliveProcess.WaitForExit();

                    Logger.Info($"Process {index} ended");
                    if (!detectorExceptionManager.ShouldContinue()) return;

                    Logger.Info($"Should restart process {index}");

                    var now = DateTime.Now;
                    RestartHistory.Add(now);
                    // Removes restarts older than ten minutes. Example: restarts at minutes 0
                    // through 9 leave ten entries, and the tenth one stops the loop.
                    while (RestartHistory.Count > 0 && now - RestartHistory.Min > TimeSpan.FromMinutes(10))
                    {
                        RestartHistory.Remove(RestartHistory.Min);
                    }

                    if (RestartHistory.Count >= 10)
                    {
                        Logger.Error("Detector failed more than 10 time within a 10 minutes stop restarting it");
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Detector exception in KeepingAlive Thread, {e}");
            }
        }

        public static void Stop()
        {
            Logger.Info("Detector is stopping");
            exiting = true;
        }

        public static void Run(string[] args)
        {
            Logger.Info("Watcher service is preparing to run...");
            var command = args[1];
            if (command.Equals("launchdetectorandexit", StringComparison.OrdinalIgnoreCase))
            {
                LaunchAndExit(Utils.Detector + " pid " + args[2]);
            }
            else if (command.Equals("launchwatcherandexit", StringComparison.OrdinalIgnoreCase))
            {
                LaunchAndExit(Utils.Watcher + " pid " + args[2]);
            }
            else if (command.Equals("pid", StringComparison.OrdinalIgnoreCase))
            {
                // Writes straight into the backing field. Watching starts only for a positive id.
                int.TryParse(args[2], out processId);
                if (ProcessId > 0)
                {
                    KeepAlive();
                }
            }
        }

        private static void LaunchAndExit(string parameters)
        {
            Logger.Info("LaunchAndExit with parameters: " + parameters);
            var detectorProcess = Process.Start(ProcessFileName, parameters);
            if (null != detectorProcess)
            {
                // The new process id becomes this process's exit code, which KeepAlive in the
                // waiting process reads. If the process doesn't start, the method returns
                // normally.
                Environment.Exit(detectorProcess.Id);
            }
        }
    }
}
