/*
 * Starts the executable in one of its two roles, detector or watcher, or handles a one-shot
 * command and exits. Run sets up crash reporting and the Squirrel update hook, then records the
 * executable path on Watcher. It must do this before ParseArgs, because relaunching the executable
 * depends on that path. ParseArgs turns the command line into Watcher.Role and Watcher.ProcessId,
 * and Run then hands control to the matching role. For the whole time a role is running, the end
 * of a Windows session stops the detector.
 */
using SeldaNix.Detector.Config;
using SeldaNix.Logging.Interfaces;
using System;
using System.Diagnostics;
using Squirrel;
using Microsoft.Win32;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.Diagnostics.DTOs;
using SeldaNix.Logging;
using SeldaNix.Protocol.Utilities;
using SeldaNix.Common.App.Config;

namespace SeldaNix.Detector.Detector
{
    public sealed class DetectorService
    {
        /// <summary>
        /// Read once, when the type is initialised, and passed on as the crash reporter's app
        /// secret.
        /// </summary>
        static readonly string AppCenterKey = Properties.Settings.Default.AppCenterKey;
        static readonly ILogger Logger = new LazyLogger(string.Format("DetectorService({0})", Process.GetCurrentProcess().Id));

        /// <summary>
        /// Returns false if the executable path can't be read, the arguments are invalid, or
        /// Detector.Run fails. Otherwise it returns true after the chosen role has finished.
        /// </summary>
        public static bool Run(string[] args)
        {
            Logger.Info("Application Path: [" + Utils.CurrentDetectorPath + "]");
            InitializeCrashReportManager();

            // Handle squirrel updater
            UpdaterPreLaunch();

            try
            {
                // The relaunch target is always SeldaNix.Detector.exe in the folder of the running
                // module, whatever name the current file has.
                Watcher.ProcessFileName = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\SeldaNix.Detector.exe";
            }
            catch (Exception ex)
            {
                Logger.Error("cannot get processpath, exception " + ex.Message);
                return false;
            }

            if (!ParseArgs(args))
            {
                return false;
            }

            // Subscribed only after the arguments are accepted, and removed once the role returns.
            // A session ending during detector or watcher work therefore calls StopDetector.
            SystemEvents.SessionEnded += SystemEvents_SessionEnded;

            if (Watcher.Role.Equals(Utils.Detector))
            {
                if (!Detector.Run())
                {
                    return false;
                }
            }
            else if (Watcher.Role.Equals(Utils.Watcher))
            {
                Watcher.Run(args);
            }

            SystemEvents.SessionEnded -= SystemEvents_SessionEnded;

            return true;
        }

        private static void UpdaterPreLaunch()
        {
            try
            {
                // Squirrel's event handling runs here. The onAppUpdate callback runs only when
                // Squirrel reports this launch as an update event.
                using (var mgr = new Squirrel.UpdateManager(String.Empty))
                {
                    SquirrelAwareApp.HandleEvents(
                        onAppUpdate: v =>
                        {
                            // This runs after an update has been applied,
                            // but by the _old_ version of the application,
                            // so no need to actually install anything, just 
                            // make sure any stale version of the application
                            // is stopped and then start up the new version.
                            try
                            {
                                Logger.Info("onAppUpdate delegate> Restart Detector and try to remove KeepAlive from " + Utils.CurrentDetectorPath);
                                Utils.StopDetector();
                                Utils.StartNewDetector();
                                Logger.Info("onAppUpdate delegate> Update complete.");
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("onAppUpdate delegate> An exception occurred in the onAppUpdate delegate - " + ex.Message);
                            }
                        }
                        );
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Squirrel exception: " + ex.Message);
            }
        }


        /// <summary>
        /// Returns false only when a detector or watcher role is given fewer than three arguments.
        /// The commands exit, test and closeInstaller end the process inside this method and never
        /// return.
        /// </summary>
        internal static bool ParseArgs(string[] args)
        {
            // With no arguments should be started Detector instance
            if (args.Length == 0)
            {
                // An empty command line leaves Role at its default, so the detector role runs with
                // no process to watch.
                return true;
            }

            if (args[0].Equals("exit", StringComparison.OrdinalIgnoreCase))
            {
                Utils.StopDetector();
                Logger.Info("Detector explict shutdown was requested...");
                Logger.Info("Detector is exiting...");
                Environment.Exit(0);
            }

            if (args[0].Equals("test", StringComparison.OrdinalIgnoreCase))
            {
                Logger.Info("Enter check command (no-op)");
                Environment.Exit(0);
            }
            
            if (args[0].Equals("closeInstaller", StringComparison.OrdinalIgnoreCase))
            {
                Logger.Info("Try to close Installer");
                // The optional second argument is wrapped in double quotes, so a path containing
                // spaces reaches CloseInstaller as a single value.
                Utils.CloseInstaller((args.Length > 1) ? "\"" + args[1] + "\"" : String.Empty);
                Logger.Info("Detector is exiting...");
                Environment.Exit(0);
            }

            // Contains is used rather than StartsWith. The 15 removed characters are the length of
            // "meetingContext=", so "meetingContext=abc" gives "abc".
            if (args[0].Contains("meetingContext="))
            {
                // This is an application launch, allow it to proceed.
                Watcher.Role = Utils.Detector;

                // grab the meeting context which is everything after the "="
                var meetingContext = args[0].Substring(15);
                // decode the meeting context to extract the seldador url

                var seldadorProtocolUrl = Utils.GetProtocolUrl(meetingContext);
                // An empty decoded URL skips the launch, but the call still returns true and the
                // detector role goes on.
                if (!string.IsNullOrEmpty(seldadorProtocolUrl))
                {
                    seldadorProtocolUrl = seldadorProtocolUrl + "?ctxver=1.0.0";
                    bool result = Utils.LaunchApplication(
                        ProtocolUtilities.AddSecurityContext("seldador://meeting/" + seldadorProtocolUrl));
                    if (!result)
                    {
                        Logger.Info("Unable to launch SeldaNix with meetingContext= " + seldadorProtocolUrl);
                    }
                }

                return true;
            }
            else
            {
                // The first argument is used as the role name. Any unknown name is changed back to
                // the detector role below, with no further checks.
                Watcher.Role = args[0];
            }

            if (!Watcher.Role.Equals(Utils.Detector) && !Watcher.Role.Equals(Utils.Watcher))
            {
                Watcher.Role = Utils.Detector;
                return true;
            }

            // The expected form is "<role> pid <id>", for example "Watcher pid 4120".
            if (args.Length < 3)
            {
                Logger.Error("Invalid args count [" + args.Length + "], expected not less than 3");
                return false;
            }

            // The match is case-sensitive, unlike the commands above. If the number can't be
            // parsed, ProcessId keeps its current value.
            if (string.Equals(args[1], "pid"))
            {
                int processId;
                if (Int32.TryParse(args[2], out processId))
                {
                    Watcher.ProcessId = processId;
                }
            }

            return true;
        }

        private static void InitializeCrashReportManager()
        {
            var settings = new CrashReportManagerSettings
            {
                AppSecret = AppCenterKey
            };

            Logger.Info("Initialize crash report manager");
            try
            {
                // A crash reporter that fails to start is only logged, and startup carries on
                // without it.
                CrashReportManager.Start(settings);
            }
            catch (Exception e)
            {
                Logger.Error($"Unable to start crash report manager - {e}");
            }
        }

        private static void SystemEvents_SessionEnded(object sender, SessionEndedEventArgs e)
        {
            Utils.StopDetector();
        }
    }
}
