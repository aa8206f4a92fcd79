/*
 * Lets files be dropped onto the main window to start sharing the program they open. Each drag
 * over the window takes its accepted effect from a flag and publishes a request for that flag,
 * which the subscriber then sets from JS. On a drop, the first file is opened through the shell,
 * and the foreground window is polled until the program that was started (or, when Start reports
 * false, any new window) comes to the front. The process id and name are then published as a
 * start-sharing command.
 */
using SeldaNix.ApplicationCore.Events;
using SeldaNix.ApplicationCore.Properties;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions;
using SeldaNix.Windows.Common.Native;
using Prism.Events;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;

namespace SeldaNix.ApplicationCore.Managers
{
    public class DragNDropManager
    {
        #region Private Members

        /// <summary>
        /// Gap in milliseconds between foreground-window checks. With a 1000 ms timeout this gives
        /// about ten checks.
        /// </summary>
        private const int DetectLoopDelayMs = 100;
        private readonly ILogger logger;
        private readonly IEventAggregator eventAggregator;
        private readonly Window mainWindow;
        private readonly ReactNativeHost mainReactHost;

        /// <summary>
        /// Set only by SetDragToShareState. While false, drags show no effect and drops are
        /// ignored.
        /// </summary>
        private bool dropToShareEnabled;

        #endregion

        #region Constructor

        public DragNDropManager(IEventAggregator eventAggregator, ReactNativeHost mainReactHost, Window mainWindow)
        {
            this.eventAggregator = eventAggregator;
            this.mainReactHost = mainReactHost;
            this.mainWindow = mainWindow;
            this.logger = LoggerFactory.GetLogger("DragNDropManager");

            // Subscribe to drop state request from JS land
            eventAggregator.GetEvent<SetDropToShareState>().Subscribe((state) =>
            {
                this.SetDragToShareState(state);
            }, ThreadOption.PublisherThread, true);


            // Both the window and the React host must allow drops, or the Drop event will not fire
            // over the React content.
            this.mainWindow.AllowDrop = true;
            this.mainReactHost.AllowDrop = true;

            mainWindow.DragEnter += MainWindow_DragEnter;
            mainWindow.DragOver += MainWindow_DragOver;
            mainWindow.Drop += MainWindow_Drop;
        }

        #endregion

        #region Events Handlers

        private void MainWindow_DragOver(object sender, DragEventArgs e)
        {
            this.HandleEvent(e);
        }

        private void MainWindow_DragEnter(object sender, DragEventArgs e)
        {
            this.HandleEvent(e);
        }

        /// <summary>
        /// The effect comes from the flag as it stands before the request is published, so any
        /// answer applies to later DragOver events.
        /// </summary>
        private void HandleEvent(DragEventArgs e)
        {
            e.Effects = this.GetEffect();
            this.eventAggregator.GetEvent<DropToShareStateRequest>().Publish();
        }

        private DragDropEffects GetEffect()
        {
            if (!this.dropToShareEnabled)
            {
                return DragDropEffects.None;
            }

            return DragDropEffects.Copy;
        }

        private async void MainWindow_Drop(object sender, DragEventArgs e)
        {

            if (!this.dropToShareEnabled)
            {
                return;
            }

            // Gives null when the dragged data is not a file list, for example dragged text.
            var files = (string[])e.Data.GetData(DataFormats.FileDrop, true);
            if (files == null)
            {
                return;
            }

            var firstFile = files.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(firstFile))
            {
                return;
            }

            try
            {
                // 1) launch the app
                var newProcess = new Process { StartInfo = { FileName = firstFile, UseShellExecute = true } };
                // Taken before the launch so the polling loops can tell when a different window
                // has come to the front.
                IntPtr foregroundBeforeLaunch = WindowNativeMethods.GetForegroundWindow();

                bool ok = newProcess.Start();
                // Total time the foreground is polled, taken from application settings.
                int timeoutMs = Settings.Default.DropAndShareDelay;

                if (ok)
                {
                    // Process.Start succeeded: wait for the launched process to come to the foreground
                    await HandlePrimary(foregroundBeforeLaunch, newProcess, timeoutMs).ConfigureAwait(false);
                }
                else
                {
                    // Start() == false (driver, UAC, UWP not pre-activated): fallback
                    await HandleFallback(foregroundBeforeLaunch, timeoutMs).ConfigureAwait(false);
                }
            }
            catch
            {
                // Swallow exception so drop still paints its preview
            }
        }

        /// <summary>
        /// Always publishes once, even on timeout, using the started process's id unless a matching
        /// replacement was found. An exception here, such as a foreground process that has already
        /// ended, reaches the catch in MainWindow_Drop, and then nothing is published. Because of
        /// ConfigureAwait(false), the publish runs on a thread-pool thread.
        /// </summary>
        private async Task HandlePrimary(IntPtr foreground, Process newProcess, int msDelay)
        {
            var sw = Stopwatch.StartNew();
            var id = newProcess.Id;
            var name = newProcess.ProcessName;

            // poll quickly for up to `msDelay` ms
            while (sw.ElapsedMilliseconds < msDelay)
            {
                await Task.Delay(DetectLoopDelayMs).ConfigureAwait(false);

                var hWnd = WindowNativeMethods.GetForegroundWindow();
                if (hWnd == foreground) 
                {
                    // Didn't get brought foreground
                    continue;
                }

                // if the foreground process is already our process, bail early
                WindowNativeMethods.GetWindowThreadProcessId(hWnd, out int pidFront);
                if (pidFront == id)
                {
                    break;
                }

                // for UWP: original process may exit immediately, but ProcessName stays the same
                var current = Process.GetProcessById(pidFront);
                // The started process has exited and a process with the same name is now in front,
                // so that process's id is used.
                if (newProcess.HasExited && current.ProcessName == name)
                {
                    id = pidFront;
                    break;
                }
            }

            // final event
            var data = new Events.DropToShareData { ProcessId = id, ProcessName = name };
            this.eventAggregator.GetEvent<StartSharingFromDropCommand>().Publish(data);
        }

        /// <summary>
        /// Unlike HandlePrimary, this publishes only when a new non-null foreground window shows up
        /// within the timeout. If none does, nothing is published.
        /// </summary>
        private async Task HandleFallback(IntPtr foreground, int msDelay)
        {
            var sw = Stopwatch.StartNew();

            while (sw.ElapsedMilliseconds < msDelay)
            {
                await Task.Delay(DetectLoopDelayMs).ConfigureAwait(false);

                var curWin = WindowNativeMethods.GetForegroundWindow();
                if (curWin == foreground || curWin == IntPtr.Zero)
                {
                    continue;
                }

                WindowNativeMethods.GetWindowThreadProcessId(curWin, out int curPid);
                var curProc = Process.GetProcessById(curPid);

                // if it's the UWP shell host, swap to the real host
                if (curProc.ProcessName == "ApplicationFrameHost")
                {
                    // Finds the hosted program so its id and name are shared rather than the
                    // host's.
                    curProc = FindRealProcess(curWin, curProc);
                }

                // fire a single event
                var data = new Events.DropToShareData
                {
                    ProcessId = curProc.Id,
                    ProcessName = curProc.ProcessName
                };
                this.eventAggregator.GetEvent<StartSharingFromDropCommand>().Publish(data);
                return;
            }
        }

        /// <summary>
        /// EnumChildWindows P/Invoke
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hwnd, WindowEnumProc callback, IntPtr lParam);
        private delegate bool WindowEnumProc(IntPtr hwnd, IntPtr lparam);

        /// <summary>
        /// Walks the child windows and keeps the first one owned by a process not named
        /// ApplicationFrameHost. Returning false stops the enumeration. If no such child exists,
        /// the host process passed in is returned.
        /// </summary>
        private Process FindRealProcess(IntPtr window, Process tgt)
        {
            Process result = tgt;
            EnumChildWindows(window, (hwnd, lparam) => {
                WindowNativeMethods.GetWindowThreadProcessId(hwnd, out int pid);
                var p = Process.GetProcessById(pid);
                if (p.ProcessName != "ApplicationFrameHost") 
                { 
                    result = p; 
                    return false; 
                }
                return true;
            }, IntPtr.Zero);
            return result;
        }
        #endregion Event Handler

        /// <summary>
        /// Called from the SetDropToShareState subscription on the publisher's thread.
        /// </summary>
        private void SetDragToShareState(bool state)
        {
            this.dropToShareEnabled = state;
        }
    }
}
