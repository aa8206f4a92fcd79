/*
 * Runs the detector role in one process per machine session: a named mutex lets only the first
 * launch proceed. A keep-alive watcher thread starts, and a background thread hosts an HTTP server
 * on loopback until a named stop event is signaled. After the server stops, the background thread
 * calls Free, which tears everything down and exits the process. Meanwhile the calling thread
 * loads app state, rewires meeting reminders to follow toast-setting changes, creates the hidden
 * window and, if the stored setting allows, shows the tray icon and starts the scheduled-meetings
 * listener. The mutex, window and tray flag are static state shared by these paths.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using Griffin.WebServer;
using SeldaNix.Common.App.Config;
using System.Net;
using System.Runtime.Remoting.Messaging;
using Microsoft.Toolkit.Uwp.Notifications;
using SeldaNix.Windows.Common.Base32;
using SeldaNix.Protocol.Utilities;
using Newtonsoft.Json.Linq;
using SeldaNix.Diagnostics;
using SeldaNix.Telemetry.MixPanel;
using SeldaNix.Common.App;
using SeldaNix.Windows.Common.Utilities;
using SeldaNix.Detector.TrayMenu;

namespace SeldaNix.Detector.Detector
{
    public sealed class Detector
    {
        /// <summary>
        /// The process id in the logger name tells apart log lines written by different launches.
        /// </summary>
        private static readonly ILogger Logger = new LazyLogger($"Detector({Process.GetCurrentProcess().Id})");

        /// <summary>
        /// One shared instance; Run re-initializes it each time the toast setting changes.
        /// </summary>
        public static MeetingReminders MeetingReminders { get; } = new MeetingReminders();

        /// <summary>
        /// Holds the named mutex from SingleInstance until Free closes it; while it is held, later
        /// launches fail SingleInstance.
        /// </summary>
        private static Mutex instanceMutex;

        public static bool IsTrayIconVisible { get; private set; }

        private static HiddenWindow Wnd { get; set; }

        /// <summary>
        /// Does nothing until Run has created Wnd. With storeSetting false, the change lasts only
        /// for this session, because the registry value that Run reads at start is left as it was.
        /// A registry write failure is logged, and the icon change still stands.
        /// </summary>
        public static void SetTrayWindowVisible(bool visible, bool storeSetting = true)
        {
            if (Wnd != null)
            {
                IsTrayIconVisible = visible;
                Wnd.SetTrayWindowVisible(visible);
                if (storeSetting)
                {
                    try
                    {
                        Common.App.AppRegistrySettings.Set(AppState.ShowMenuletSettingName, visible);
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Can't set show menulet setting in registry{Environment.NewLine}Error message:{e.Message}");
                    }
                }
            }
        }

        public static Boolean Run()
        {
            Logger.Info("Detector service is preparing to run...");
            if (!SingleInstance())
            {
                Logger.Warn("Detector role already launched. Shutting down.");
                return false;
            }
            Thread startupOrphansReaper = new Thread(Watcher.KeepAlive);
            startupOrphansReaper.Start();
            // Stays true if the registry read throws, so the tray icon is shown by default.
            bool showMenuleEnabled = true;
            try
            {
                showMenuleEnabled = Common.App.AppRegistrySettings.Get(AppState.ShowMenuletSettingName, true);
            }
            catch (Exception e)
            {
                Logger.Error($"Can't get show menulet setting from registry{Environment.NewLine}Error message:{e.Message}");
            }

            // Background thread, so it does not keep the process alive by itself; it owns the
            // server from start to stop.
            new Thread(() =>
            {

                var moduleManager = new ModuleManager();
                moduleManager.Add(new DetectorController());
                var server = new HttpServer(moduleManager);
                try
                {
                    // Auto-reset named event: another process setting Utils.EventStopDetector
                    // releases WaitOne below and starts shutdown.
                    using (var shutdownSignal = new EventWaitHandle(false, EventResetMode.AutoReset, Utils.EventStopDetector))
                    {
                        Logger.Info("Detector role, webserver starting. PID=" + Process.GetCurrentProcess().Id);
                        // Binds to loopback only, so DetectorController answers local clients
                        // alone.
                        server.Start(IPAddress.Loopback, SeldaNix.Detector.Properties.Settings.Default.Port);
                        shutdownSignal.WaitOne();
                        Logger.Info("Exit event signaled");
                    }
                }
                catch (Exception e)
                {
                    EventWaitHandle oldCrashEvent;
                    // TryOpenExisting does not create the event, so the reset happens only if some
                    // process already made the crash event.
                    if (EventWaitHandle.TryOpenExisting(DetectorExceptionManager.CrashingEventWaitHandleName, out oldCrashEvent))
                    {
                        oldCrashEvent.Reset();
                    }
                    Logger.Error($"SeldaNix.Detector exception - {e}");
                }
                finally
                {
                    // Runs after a normal stop and after a failure alike; Free ends the process,
                    // so nothing later on this thread runs.
                    server.Stop();
                    Free();
                }

            })
            { IsBackground = true }
            .Start();
            AppState.ReadStateFromAsyncStorage();
            // Every later toast-setting change calls Initialize, whose own checks decide whether a
            // reminder loop starts.
            AppState.ToastNotificationChanged += (_, __) =>
            {
                MeetingReminders.Initialize();
            };
            // Created on the calling thread; Free later closes it through
            // Application.Current.Dispatcher.
            Wnd = new HiddenWindow();
            Wnd.Show();
            // The scheduled-meetings listener starts only when the tray icon is shown at startup.
            if (showMenuleEnabled)
            {
                IsTrayIconVisible = true;
                Wnd.SetTrayWindowVisible(true);
                ScheduledMeetingsListener.Run();
            }

            Logger.Info("Detector service is runing...");
            // True means this process holds the mutex and the server thread has started; the
            // server can still fail afterwards.
            return true;
        }

        private static bool SingleInstance()
        {
            try
            {
                bool first;
                // With initiallyOwned true, first is true only when this call created the named
                // mutex. Otherwise the reference is dropped and false is returned, and an
                // exception also yields false.
                instanceMutex = new Mutex(true, Utils.SingleInstanceName, out first);
                if (first)
                {
                    return true;
                }
                instanceMutex = null;
            }
            catch (Exception e)
            {
                Logger.Error($"SeldaNix.Detector SingleInstance exception - {e}");
            }

            return false;
        }

        /// <summary>
        /// Reached from the server thread's finally. The watcher stops, and closing the mutex lets
        /// a new instance start. Dispatcher.Invoke blocks until the UI thread has closed the
        /// window, then the process exits with code 0.
        /// </summary>
        public static void Free()
        {
            Logger.Info("Will stop watcher and close mutex");
            Watcher.Stop();
            instanceMutex.Close();
            instanceMutex = null;
            Logger.Debug("Watcher and mutex are closed");
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Wnd?.Close();
            });
            Environment.Exit(0);
        }
    }
}
