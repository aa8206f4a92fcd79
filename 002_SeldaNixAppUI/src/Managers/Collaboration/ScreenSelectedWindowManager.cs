namespace SeldaNix.AppUI.Managers.Collaboration
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Input;

    using SeldaNix.ApplicationCore.Interfaces;
    using SeldaNix.Common.Utilities;
    using SeldaNix.Windows.Common.Utilities;
    using SeldaNix.AppUI.Views;

    /// <summary>
    /// Screen selected window manager
    /// </summary>
    public sealed class ScreenSelectedWindowManager : IDisposable
    {
        /// <summary>
        /// Locker object
        /// </summary>
        private readonly object locker = new object();

        /// <summary>
        /// The application manager
        /// </summary>
        private readonly IApplicationManager applicationManager;

        /// <summary>
        /// The screen selected window
        /// </summary>
        private ScreenSelectedWindow window;

        /// <summary>
        /// The Task completion source
        /// </summary>
        private TaskCompletionSource<bool> taskCompletionSource;

        /// <summary>
        /// The cancellation token source
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// The cancellation token registration
        /// </summary>
        private CancellationTokenRegistration cancellationTokenRegistration;

        /// <summary>
        /// Whether object has been disposed
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenSelectedWindowManager"/> class.
        /// </summary>
        /// <param name="applicationManager">The application manager</param>
        public ScreenSelectedWindowManager(IApplicationManager applicationManager)
        {
            if (applicationManager == null)
            {
                throw new ArgumentNullException(nameof(applicationManager), "Failed to create screen selected window manager");
            }

            this.applicationManager = applicationManager;
        }

        /// <summary>
        /// Disposes the object
        /// </summary>
        /// <param name="disposing">Indicates whether it is being disposed or closed</param>
        private void Dispose(bool disposing)
        {
            if (disposedValue)
            {
                return;
            }

            // Cleanup is skipped on the finalizer path because it takes the lock and posts to the
            // dispatcher through other managed objects.
            if (disposing)
            {
                this.Cleanup();
            }

            this.disposedValue = true;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ScreenSelectedWindowManager"/> class
        /// </summary>
        ~ScreenSelectedWindowManager()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Disposes the instance
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Shows screen selected window and waits for the overlay animation to complete for specified time
        /// </summary>
        /// <param name="monitorId">The monitor id</param>
        /// <param name="text">The text</param>
        /// <returns>True if shown successfully otherwise false</returns>
        public async Task<bool> ShowAsync(string monitorId, string text)
        {
            // With an infinite timeout the overlay stays until Escape, Close, or the window being
            // closed.
            return await this.ShowAsync(monitorId, Timeout.InfiniteTimeSpan, text).ConfigureAwait(false);
        }

        /// <summary>
        /// Shows screen selected window and waits for the overlay animation to complete for specified time
        /// </summary>
        /// <param name="monitorId">The monitor id</param>
        /// <param name="showTimeout">The time to show the screen selected window</param>
        /// <param name="text">The text</param>
        /// <returns>True if shown successfully otherwise false</returns>
        public async Task<bool> ShowAsync(string monitorId, TimeSpan showTimeout, string text)
        {
            // Only one show may be pending per instance. A second call while a completion source
            // exists throws instead of queuing behind the first.
            TaskCompletionSource<bool> completionSource;
            lock (this.locker)
            {
                if (this.taskCompletionSource != null)
                {
                    throw new InvalidOperationException("Operation already in progrss");
                }

                this.taskCompletionSource = new TaskCompletionSource<bool>();
                completionSource = this.taskCompletionSource;
                this.cancellationTokenSource = new CancellationTokenSource();
                // Cancelling through Close completes the task with true, which is the same result
                // as Escape or the window closing. The only path that yields false is a monitor id
                // that matches no monitor.
                this.cancellationTokenRegistration = this.cancellationTokenSource.Token.Register(() =>
                {
                    this.SetResolved(true);
                });
            }

            // Run only queues work on the dispatcher, so the await below is what waits for the
            // overlay to end.
            this.Run(monitorId, showTimeout, text, this.cancellationTokenSource.Token);
            return await completionSource.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Forcefully closes the window
        /// </summary>
        public void Close()
        {
            // Token throws ObjectDisposedException when Cleanup on another thread has already
            // disposed the source. That race is ignored because the window is being closed in
            // either case.
            try
            {
                // Before any ShowAsync there is no source, so this just cleans up. After a show,
                // cancelling runs the registered callback, which goes through SetResolved and
                // Cleanup.
                if (this.cancellationTokenSource != null && 
                    this.cancellationTokenSource.Token.CanBeCanceled)
                {
                    this.cancellationTokenSource?.Cancel();
                }
                else
                {
                    this.Cleanup();
                }
            }
            catch (ObjectDisposedException)
            {
                //Ignore
            }
        }

        /// <summary>
        /// Event handler to handle screen selected window closed event
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event args</param>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            // Any close of the window resolves with true, including a close this manager did not
            // start.
            this.SetResolved(true);
        }

        /// <summary>
        /// Event handler to handle screen selected window key down event
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event args</param>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape ends the overlay from the keyboard. The event is not marked handled, so
            // other handlers still see the key.
            if (e.Key == Key.Escape)
            {
                this.SetResolved(true);
            }
        }
        
        /// <summary>
        /// Cleanup resources
        /// </summary>
        private void Cleanup()
        {
            // The source is set to null under the lock, so a later Close falls back to Cleanup
            // rather than cancelling a disposed source.
            lock (this.locker)
            {
                this.cancellationTokenSource?.Dispose();
                this.cancellationTokenSource = null;

                this.cancellationTokenRegistration.Dispose();
                this.cancellationTokenRegistration = default(CancellationTokenRegistration);

                this.taskCompletionSource?.TrySetResult(true);
                this.taskCompletionSource = null;
            }

            // Runs outside the lock because closing may have to be queued on the dispatcher
            // thread.
            this.ForceCloseWindow();
        }

        /// <summary>
        /// Sets resolved task completion source
        /// </summary>
        /// <param name="result">The result</param>
        private void SetResolved(bool result)
        {
            lock (this.locker)
            {
                // TrySetResult makes later triggers (Escape, Closed, cancel) no-ops, so the first
                // result wins. Every trigger still runs Cleanup.
                this.taskCompletionSource?.TrySetResult(result);
            }

            this.Cleanup();
        }

        /// <summary>
        /// Sets canceled task completion source
        /// </summary>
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

            this.Cleanup();
        }

        /// <summary>
        /// Sets rejected task completion source
        /// </summary>
        /// <param name="ex">The exception</param>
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

            this.Cleanup();
        }

        /// <summary>
        /// Unsubscribes from window events
        /// </summary>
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

        /// <summary>
        /// Runs the screen selected window
        /// </summary>
        /// <param name="monitorId">The monitor id</param>
        /// <param name="showTimeout">The time to show the screen selected window</param>
        /// <param name="text">The text</param>
        /// <param name="cancelllationToken">The cancellation token</param>
        private void Run(string monitorId, TimeSpan showTimeout, string text, CancellationToken cancelllationToken)
        {
            // Skips queuing when Close already ran before the show was dispatched.
            if (cancelllationToken.IsCancellationRequested)
            {
                return;
            }

            this.applicationManager.Dispatcher.RunAsync(() =>
            {
                // Checked again on the dispatcher, because Close can run between queuing and
                // execution.
                if (cancelllationToken.IsCancellationRequested)
                {
                    return;
                }

                this.ShowInternal(monitorId, showTimeout, text, cancelllationToken);
            });
        }

        /// <summary>
        /// Shows the screen selected window internally
        /// </summary>
        /// <param name="monitorId">The monitor id</param>
        /// <param name="showTimeout">The time to show the screen selected window</param>
        /// <param name="text">The text</param>
        /// <param name="cancelllationToken">The cancellation token</param>
        private void ShowInternal(string monitorId, TimeSpan showTimeout, string text, CancellationToken cancelllationToken)
        {
            try
            {
                var availableMonitors = MonitorUtilities.GetMonitors();

                lock(this.locker)
                { 
                    // Find the target monitor
                    MonitorInfo hostMonitor = null;
                    foreach (MonitorInfo monitorInfo in availableMonitors)
                    {
                        // Polled per monitor, so a Close during the search stops before any window
                        // is created.
                        if (cancelllationToken.IsCancellationRequested)
                        {
                            return;
                        }

                        // Exact, case-sensitive ordinal match of the device name against
                        // monitorId.
                        if (string.CompareOrdinal(monitorInfo.DeviceName, monitorId) == 0)
                        {
                            hostMonitor = monitorInfo;
                            break;
                        }
                    }

                    // If target monitor not found, resolve with false
                    if (hostMonitor == null)
                    {
                        // The lock is reentrant, so calling SetResolved while holding it does not
                        // deadlock.
                        this.SetResolved(false);
                        return;
                    }

                    // Topmost to false while debugging - because we don't want the window to hide the debugger windows
                    bool isTopMost = !Debugger.IsAttached;

                    // Created minimized and not activated, so nothing is drawn on the default
                    // monitor before the move.
                    this.window = new ScreenSelectedWindow(showTimeout)
                    {
                        ShowInTaskbar = false,
                        ShowActivated = false,
                        Topmost = isTopMost,
                        Text = text,
                        WindowState = WindowState.Minimized,
                    };

                    // Handlers are attached before Show, so a close that happens during showing
                    // still resolves the task.
                    this.window.Closed += this.OnWindowClosed;
                    this.window.PreviewKeyDown += this.OnPreviewKeyDown;
                    this.window.Show();
                    // The window is moved onto the host monitor while still minimized. Maximizing
                    // afterwards fills that monitor rather than the one it opened on.
                    MonitorUtilities.ClipOrCenterWindowToMonitor(this.window, hostMonitor.Info, 2);

                    this.window.WindowState = WindowState.Maximized;
                    WindowUtilities.BringWindowToTop(this.window);
                }
            }
            catch (Exception ex)
            {
                // Any failure in monitor enumeration or window setup faults the task returned by
                // ShowAsync.
                this.SetException(ex);
            }
        }

        /// <summary>
        /// Forcefully closes the window
        /// </summary>
        private void ForceCloseWindow()
        {
            // The window belongs to the dispatcher thread. Calls from other threads, such as the
            // cancellation callback, are queued and return before the window has closed.
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                this.ForceCloseWindowInternal();
            }
            else
            {
                this.applicationManager.Dispatcher.RunAsync(this.ForceCloseWindowInternal);
            }
        }

        /// <summary>
        /// Forcefully closes the window internally
        /// </summary>
        private void ForceCloseWindowInternal()
        {
            lock (this.locker)
            {
                // Handlers are removed before Close, so closing here does not raise OnWindowClosed
                // and re-enter SetResolved.
                this.UnsubscribeFromWindowEvents();
                this.window?.Close();
                this.window = null;
            }
        }
    }
}
