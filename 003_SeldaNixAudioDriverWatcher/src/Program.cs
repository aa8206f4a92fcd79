/*
 * Runs as a console process that, depending on its arguments, signals a named manual-reset event,
 * waits for a given process, or both. Main sets up logging, logs the arguments and hands them to
 * StartExecution, which accepts "-pid: N" and "-reset" in either order. The static logger is
 * assigned in Main before any other method uses it. The wait ends when either the named event is
 * set or the watched process terminates; in the second case the audio device is disabled and the
 * event is set.
 */
using SeldaNix.AudioManager.Impl;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using Microsoft.Win32.SafeHandles;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace SeldaNix.AudioDriver.Watcher
{
    class Program
    {
        // diagnostics manager
        static LoggerManager loggerManager = new LoggerManager();

        // logger instance
        static ILogger logger;

        static void Main(string[] args)
        {
            // initialize logging manager
            loggerManager.Initialize(new LogConfiguration());

            // get a logger instance for the app logging
            logger = new LazyLogger("AudioDriver Watcher");

            // log start info
            logger.Info("Audio Share Driver Watcher Process has been started.");

            // With no arguments the process only logs a warning and the end separator, then exits.
            if (args.Length == 0)
            {
                logger.Warn("Command arguments are expected: [-pid: number] [-reset]");
            }
            else
            {
                // log command line
                StringBuilder str = new StringBuilder();
                str.Append("Command line: ");
                foreach (string arg in args)
                {
                    // Every argument, the last included, gets a trailing ", ", e.g. "Command line:
                    // -pid:, 4120, -reset, ".
                    str.Append(arg + ", ");
                }
                logger.Info(str.ToString());

                // start watching the process
                StartExecution(args);
            }

            // log end separator
            logger.Info("===============================================================================");
        }

        private static void StartExecution(string[] args)
        {
            bool resetEvent = false;
            bool watchProcess = false;
            int pid = 0;

            // The number must be a separate argument: "-pid: 4120" matches, while "-pid:4120" as
            // one token does not and nothing runs.
            if (args[0] == "-pid:" && args.Length > 1 && int.TryParse(args[1], out pid))
            {
                // A pid of zero or below parses but disables watching.
                watchProcess = (pid > 0) ? true : false;
                resetEvent = (args.Length > 2 && args[2] == "-reset") ? true : false;
            }
            else if (args[0] == "-reset")
            {
                resetEvent = true;
                // Only the form "-reset -pid: N" is recognised here; a trailing "-pid:" without a
                // number leaves just the reset.
                if (args.Length > 2 && args[1] == "-pid:" && int.TryParse(args[2], out pid))
                {
                    watchProcess = (pid > 0) ? true : false;
                }
            }

            // When both flags are given, the event is set before the watch starts.
            if (resetEvent)
            {
                ResetEvent();
            }
            if (watchProcess)
            {
                WatchForExit(pid);
            }
        }

        private static void ResetEvent()
        {
            logger.Info("Reset event command received");

            // Opens the event by name if it exists, otherwise creates it unsignaled; Set then
            // releases every waiter in any process that opened the same name.
            using (EventWaitHandle sharedLibExitEvent = new EventWaitHandle(false, EventResetMode.ManualReset, "E260E2E6-1B56-4835-A202-F69A51FF8E09"))
            {
                sharedLibExitEvent.Set();
            }

            logger.Info("Event has been reset");
        }

        static void WatchForExit(int pid)
        {
            logger.Info(string.Format("Watch for process ({0}) command is received", pid));

            try
            {
                using (Process process = Process.GetProcessById(pid))
                {
                    logger.Info("Watch for process: process found");

                    using (SafeWaitHandle procWaitHandle = new SafeWaitHandle(process.Handle, false))
                    {
                        using (ManualResetEvent procWaitEvent = new ManualResetEvent(true))
                        {
                            using (EventWaitHandle sharedLibExitEvent = new EventWaitHandle(false, EventResetMode.ManualReset, "E260E2E6-1B56-4835-A202-F69A51FF8E09"))
                            {
                                // Replacing the wrapped handle with the process handle makes
                                // waiting on procWaitEvent wait for the process to terminate.
                                procWaitEvent.SafeWaitHandle = procWaitHandle;

                                // Order matters: WaitAny returns the lowest signaled index, so
                                // index 0 (the shared event) wins if both are signaled.
                                WaitHandle[] waitHandles = new System.Threading.WaitHandle[] { sharedLibExitEvent, procWaitEvent };

                                logger.Info("Watch for process: start watching...");

                                // Blocks with no timeout until one handle is signaled.
                                int result = System.Threading.WaitHandle.WaitAny(waitHandles);
                                if (result == 0)
                                {
                                    logger.Info("Watch for process: operation completed successfully...");
                                }
                                else if (result == 1)
                                {
                                    logger.Info("Watch for process: application has exited abnormally...");

                                    logger.Info("Watch for process: disable audio driver");
                                    // Reached only when the process ended before the event was
                                    // set.
                                    AudioShareManager.DisableDeviceSafe();

                                    // Setting the event afterwards releases any other waiters on
                                    // the same name.
                                    ResetEvent();
                                }
                                else
                                {
                                    logger.Error("Watch for process: unexpected state - perform clean up and exit");
                                    ResetEvent();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // GetProcessById throws when no process has that id; the error is logged and the
                // method still logs its exit.
                logger.Fatal(string.Format("Watch for process: Error: {0}", e));
            }

            logger.Info("Watch for process: exit");
        }
    }
}
