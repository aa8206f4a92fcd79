namespace SeldaNix.AppUI.Managers.ContentSharing
{
    #region Using Directives
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    using SeldaNix.ApplicationCore.Interfaces;
    using SeldaNix.AppUI.Properties;
    using SeldaNix.AppUI.Views;
    using SeldaNix.Common.Utilities;
    using SeldaNix.Windows.Common.Utilities;
    #endregion

    /// <summary>
    /// Provides a mechanism to show an overlay window on a specified monitor.
    /// </summary>
    public sealed class ScreenSelectedWindowManager : IDisposable
    {
        #region Private Fields
        private readonly IApplicationManager applicationManager;

        private ScreenSelectedWindow window;

        /// <summary>
        /// Non-null from the first ShowAsync on and never reset, so each instance can be shown only
        /// once.
        /// </summary>
        private TaskCompletionSource<bool> taskCompletionSource;

        private CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// Cancelling the token resolves the show with true through this registration. Cleanup
        /// disposes it and puts back a default one.
        /// </summary>
        private CancellationTokenRegistration cancellationTokenRegistration;

        private bool disposedValue;

        private readonly object locker = new object();
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenSelectedWindowManager"/> class.
        /// </summary>
        /// <param name="applicationManager">Application manager object.</param>
        public ScreenSelectedWindowManager(IApplicationManager applicationManager)
        {
            if (applicationManager == null)
            {
                throw new ArgumentNullException("applicationManager", "Failed to create screen selected window manager");
            }

            this.applicationManager = applicationManager;
        }

        private void Dispose(bool disposing)
        {
            if (this.disposedValue)
            {
                return;
            }

            if (disposing)
            {
                this.Cleanup();
            }

            this.disposedValue = true;
        }

        ~ScreenSelectedWindowManager()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose managed resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Asynchronously show the window over the passed monitor.
        /// </summary>
        /// <param name="monitorId">The ID for the monitor to show.</param>
        /// <param name="text">Overlay window text.</param>
        /// <returns>True if monitor was found, false otherwise.</returns>
        public async Task<bool> ShowAsync(string monitorId, string text)
        {
            return await this.ShowAsync(monitorId, Timeout.InfiniteTimeSpan, text)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Asynchronously show the window over the passed monitor.
        /// </summary>
        /// <param name="monitorId">The ID for the monitor to show.</param>
        /// <param name="showTimeout">Time to close window.</param>
        /// <param name="text">Overlay window text.</param>
        /// <returns>True if monitor was found, false otherwise.</returns>
        public async Task<bool> ShowAsync(string monitorId, TimeSpan showTimeout, string text)
        {
            lock (this.locker)
            {
                // A second call on the same instance throws, even after the first show has
                // finished, because the completion source is kept.
                if (this.taskCompletionSource != null)
                {
                    throw new InvalidOperationException("Operation already in progrss");
                }

                this.taskCompletionSource = new TaskCompletionSource<bool>();
                this.cancellationTokenSource = new CancellationTokenSource();
                this.cancellationTokenRegistration = this.cancellationTokenSource.Token.Register(() => this.SetResolved(true));
            }

            // Run only queues work on the dispatcher. The result comes from SetResolved,
            // SetException or the cancellation callback.
            this.Run(monitorId, showTimeout, text, this.cancellationTokenSource.Token);

            return await this.taskCompletionSource.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Close the window.
        /// </summary>
        public void Close()
        {
            try
            {
                if (this.cancellationTokenSource != null)
                {
                    // Cancelling goes through the registration, which resolves the task and cleans
                    // up. Once Cleanup has cleared the source, Close cleans up directly instead.
                    if (this.cancellationTokenSource.Token.CanBeCanceled)
                    {
                        this.cancellationTokenSource?.Cancel();
                        return;
                    }
                }

                this.Cleanup();
            }
            catch (ObjectDisposedException)
            {
                // Do nothing.
            }
        }
        #endregion

        #region Private Methods
        #region Window Events
        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Any window close resolves with true. TrySetResult ignores a second completion from
            // Escape or cancellation.
            this.SetResolved(true);
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.SetResolved(true);
            }
        }
        #endregion

        // Complete caller task and perform cleanup.
        private void Cleanup()
        {
            lock (this.locker)
            {
                this.cancellationTokenSource?.Dispose();
                this.cancellationTokenSource = null;

                this.cancellationTokenRegistration.Dispose();
                // A default registration makes the next Dispose on it a no-op.
                this.cancellationTokenRegistration = new CancellationTokenRegistration();

                this.taskCompletionSource?.TrySetResult(true);
            }

            this.ForceCloseWindow();
        }

        // Complete the caller task with the specified result and perform cleanup
        private void SetResolved(bool result)
        {
            lock (this.locker)
            {
                this.taskCompletionSource.TrySetResult(result);
            }

            // Complete the caller task, perform cleanup
            this.Cleanup();
        }

        // Complete the caller task as cancelled and perform cleanup
        private void SetCanceled()
        {
            lock (this.locker)
            {
                if (this.taskCompletionSource == null)
                {
                    throw new InvalidOperationException("Invalid task completion source");
                }

                this.taskCompletionSource.TrySetCanceled();
            }

            // Complete the caller task, perform cleanup
            this.Cleanup();
        }

        // Complete the caller task as faulted with the exception specified
        private void SetException(Exception ex)
        {
            lock (this.locker)
            {
                if (this.taskCompletionSource == null)
                {
                    throw new InvalidOperationException("Invalid task completion source");
                }

                this.taskCompletionSource.TrySetException(ex);
            }

            // Complete the caller task, perform cleanup
            this.Cleanup();
        }
  
        private void UnsubscribeFromWindowEvents()
        {
            lock (this.locker)
            {
                if (this.window == null)
                {
                    return;
                }

                this.window.Closed -= this.OnWindowClosed;
                this.window.PreviewKeyDown -= this.OnPreviewKeyDown;
            }
        }

        private void Run(string monitorId, TimeSpan showTimeout, string text, CancellationToken cancelllationToken)
        {
            // The token is checked before queuing and again on the dispatcher, because Close may
            // cancel in between.
            if (cancelllationToken.IsCancellationRequested)
            {
                return;
            }

            this.applicationManager.Dispatcher.RunAsync(() =>
            {
                if (cancelllationToken.IsCancellationRequested)
                {
                    return;
                }

                this.ShowInternal(monitorId, showTimeout, text, cancelllationToken);
            });
        }

        private void ShowInternal(string monitorId, TimeSpan showTimeout, string text, CancellationToken cancelllationToken)
        {
            try
            {
                var monitors = MonitorUtilities.GetMonitors();

                lock (this.locker)
                {
                    // Get the monitor matching the id.
                    MonitorInfo monitorToShow = null;

                    foreach (var monitor in monitors)
                    {
                        if (cancelllationToken.IsCancellationRequested)
                        {
                            return;
                        }

                        // Monitors are matched by device name with an ordinal, case-sensitive
                        // compare.
                        if (string.CompareOrdinal(monitor.DeviceName, monitorId) == 0)
                        {
                            monitorToShow = monitor;
                            break;
                        }
                    }

                    // Create overlay window.
                    if (monitorToShow == null)
                    {
                        // No matching monitor resolves with false.
                        this.SetResolved(false);
                        return;
                    }

                    // The overlay is not topmost while a debugger is attached, so it cannot cover
                    // the debugger.
                    bool topMost = !System.Diagnostics.Debugger.IsAttached;

                    // Created minimized and not activated, then moved to the target monitor after
                    // Show and only then maximized, so it fills that monitor rather than the one
                    // it first opened on.
                    this.window = new ScreenSelectedWindow(showTimeout)
                    {
                        ShowInTaskbar = false,
                        ShowActivated = false,
                        Topmost = topMost,
                        Text = text,
                        WindowState = WindowState.Minimized
                    };

                    this.window.Closed += this.OnWindowClosed;

                    // User can cancel operation from keyboard interaction,
                    // when the window has got focus
                    this.window.PreviewKeyDown += this.OnPreviewKeyDown;

                    this.window.Show();

                    // Bring window to the target monitor
                    MonitorUtilities.ClipOrCenterWindowToMonitor(
                        this.window,
                        monitorToShow.Info,
                        2);

                    // Make the window cover the full target monitor work area
                    this.window.WindowState = WindowState.Maximized;

                    // Post: Forcefully set the foreground window, bring to top,
                    //       make active
                    WindowUtilities.BringWindowToTop(this.window);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the window faults the caller's task and triggers
                // cleanup.
                this.SetException(ex);
            }
        }

        #region Close Windows
        private void ForceCloseWindow()
        {
            // Find out if we are owning proper dispatcher thread
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                this.ForceCloseWindowInternal();
                return;
            }

            // Run on appplication dispatcher thread affinity
            this.applicationManager.Dispatcher.RunAsync(this.ForceCloseWindowInternal);
        }

        private void ForceCloseWindowInternal()
        {
            lock (this.locker)
            {
                // Unsubscribing before Close keeps the Closed event from calling SetResolved and
                // Cleanup again.
                this.UnsubscribeFromWindowEvents();

                this.window?.Close();
                this.window = null;
            }
        }
        #endregion
        #endregion
    }
}
