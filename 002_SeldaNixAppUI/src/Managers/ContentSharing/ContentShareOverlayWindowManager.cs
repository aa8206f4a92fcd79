/*
 * Shows one overlay window per monitor and turns the user's choice into the outcome of a single
 * TaskCompletionSource that ShowAsync returns. The choice can come from a display key, a
 * view-model selection, a cancel request, Escape, a window close, a timeout or Close. ShowAsync
 * creates the completion source and a timed cancellation token whose callback cancels the task,
 * and Run then posts ShowInternal to the dispatcher, which builds screen infos, view models and
 * windows and wires their events. Each outcome passes through SetResolved, SetCanceled or
 * SetException, which set Result, complete the task and call Cleanup to dispose the token and
 * close every window.
 */
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.ViewModels.ContentSharing;
using SeldaNix.AppUI.Views;
using SeldaNix.Common.Utilities;
using SeldaNix.Windows.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SeldaNix.AppUI.Managers.ContentSharing
{
    /// <summary>
    /// Manages Content Share Overlay Window instances lifetime and provides mechanism
    /// to display and collect results asynchronously.
    /// Exclusive task per window is required. 
    /// Support multiple windows shown at the same time.
    /// All window operations are thread-safe.
    /// </summary>
    public sealed class ContentShareOverlayWindowManager : IDisposable
    {
        // The application context.
        private readonly IApplicationManager applicationManager;

        // Determines if the app list should be populated and shown.
        private readonly bool showAppList;

        // The synchronizer for the window collection.
        private readonly object objectLocker = new object();

        // The synchronizer to hold the busy task completion source.
        private TaskCompletionSource<ContentShareSelection> taskCompletionSource;

        // The window collection for this manager.
        private readonly List<Tuple<ContentShareOverlayWindow, ContentShareOverlayViewModel>> windowCollection =
            new List<Tuple<ContentShareOverlayWindow, ContentShareOverlayViewModel>>();

        // The cancellation token source that limits the lifetime of the operation.
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Registration of the timeout/abort callback made in ShowAsync; Cleanup disposes it and
        /// resets it to a default registration.
        /// </summary>
        private CancellationTokenRegistration cancellationTokenRegistration;

        // The dictionary to map keyboard keys to monitor info.
        private readonly Dictionary<string, ScreenInfo> keyToScreenInfo = new Dictionary<string, ScreenInfo>();

        /// <summary>
        /// The constructor copies these, and ShowInternal hands them to at most one view model
        /// before setting them to null.
        /// </summary>
        private List<ApplicationDescriptor> initialApplicationList;
        private ContentShareSelection initialSelectedItem;

        /// <summary>
        /// Guards Dispose(bool) so Cleanup runs at most once through disposal.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Raised on a thread-pool thread by FireSelectedEvent with a deep copy of the selection,
        /// before the task itself is resolved.
        /// </summary>
        public event EventHandler<ContentShareSelectedEventArgs> SelectedEvent;

        /// <summary>
        /// Outcome of the latest operation; ShowAsync resets it to None, and Close sets Aborted
        /// before cancelling so the token callback keeps that value instead of reporting Timeout.
        /// </summary>
        public ContentShareSelectionResult Result { get; private set; }

        /// <summary>
        /// Initializes the new instance of the <see cref="ContentShareOverlayWindowManager"/> type.
        /// </summary>
        public ContentShareOverlayWindowManager(IApplicationManager applicationManager, bool showAppList)
            : this(applicationManager, showAppList, null, null)
        {
        }

        /// <summary>
        /// Initializes the new instance of the <see cref="ContentShareOverlayWindowManager"/> type.
        /// </summary>
        public ContentShareOverlayWindowManager(
            IApplicationManager applicationManager, bool showAppList,
            IReadOnlyCollection<ApplicationDescriptor> initialApplicationList)
            : this(applicationManager, showAppList, initialApplicationList, null)
        {
        }

        /// <summary>
        /// Initializes the new instance of the <see cref="ContentShareOverlayWindowManager"/> type.
        /// </summary>
        public ContentShareOverlayWindowManager(
            IApplicationManager applicationManager, bool showAppList,
            IReadOnlyCollection<ApplicationDescriptor> initialApplicationList, ContentShareSelection initialSelection)
        {
            if (applicationManager == null)
            {
                throw new ArgumentNullException(nameof(applicationManager), "Failed to create content share selector window manager");
            }

            this.applicationManager = applicationManager;
            this.showAppList = showAppList;
            // The initial list and selection are kept only when the app list is shown; otherwise
            // they are dropped.
            if (this.showAppList)
            {
                if (initialApplicationList != null)
                {
                    // Copied into a new list so later changes to the caller's collection do not
                    // reach the view model.
                    this.initialApplicationList = new List<ApplicationDescriptor>(initialApplicationList);
                }

                if (initialSelection != null)
                {
                    this.initialSelectedItem = initialSelection.DeepCopy();
                }
            }
        }

        /// <summary>
        /// The finalizer path passes false and skips Cleanup, which touches managed objects and the
        /// dispatcher.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Dispose managed resources
                    Cleanup();
                }

                disposedValue = true;
            }
        }

        ~ContentShareOverlayWindowManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Cleans up all window resources and references associated with this manager.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs the window task asynchronously.
        /// </summary>
        public async Task<ContentShareSelection> ShowAsync()
        {
            // An infinite timeout means the token never cancels by itself, unless a debugger is
            // attached; see the next method.
            return await ShowAsync(Timeout.InfiniteTimeSpan).ConfigureAwait(false);
        }

        /// <summary>
        /// Runs the window task asynchronously.
        /// </summary>
        public async Task<ContentShareSelection> ShowAsync(TimeSpan timeout)
        {
            // One pending operation per manager: a completion source that already exists makes a
            // second call throw.
            if (this.taskCompletionSource != null)
            {
                throw new InvalidOperationException("Operation already in progrss");
            }

            this.Result = ContentShareSelectionResult.None;
            this.taskCompletionSource = new TaskCompletionSource<ContentShareSelection>();

            // Under a debugger the caller's timeout is ignored and replaced by five minutes; with
            // Timeout.InfiniteTimeSpan (-1 ms) the source otherwise never fires on its own.
            this.cancellationTokenSource = !Debugger.IsAttached ?
                new CancellationTokenSource(timeout) :
                new CancellationTokenSource(TimeSpan.FromMinutes(5));

            // Runs on timeout or Close. If Result is still None, no one set a reason, so it
            // becomes Timeout; after Close the value is already Aborted and is passed through,
            // giving SetCanceled(Aborted).
            this.cancellationTokenRegistration = this.cancellationTokenSource.Token.Register(() =>
            {
                var resultEx = this.Result;
                if (resultEx == ContentShareSelectionResult.None)
                {
                    resultEx = ContentShareSelectionResult.Timeout;
                }

                this.SetCanceled(resultEx);
            });

            // Only schedules the windows; the task below completes later, when one of the Set
            // methods runs.
            Run(cancellationTokenSource.Token);

            // Awaiting a canceled source throws TaskCanceledException, so callers see timeout,
            // abort and user cancel as that exception and must read Result to tell them apart.
            return await this.taskCompletionSource.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Closes all secondary windows associated with this manager instance.
        /// </summary>
        public void Close()
        {
            try
            {
                // While an operation holds a token source, cancelling it runs the registered
                // callback, which completes the task as Aborted and cleans up; with no source,
                // windows are just closed and Result is reset.
                if (this.cancellationTokenSource != null && this.cancellationTokenSource.Token.CanBeCanceled)
                {
                    this.Result = ContentShareSelectionResult.Aborted;
                    // Cancel on a source that a concurrent Cleanup has already disposed throws
                    // ObjectDisposedException, which the catch below swallows.
                    this.cancellationTokenSource?.Cancel();
                }
                else
                {
                    Cleanup();
                    this.Result = ContentShareSelectionResult.None;
                }
            }
            catch (ObjectDisposedException)
            {
                // Ignore this exception
            }
        }

        ///<summary>
        ///Handles user requested cancel event
        ///</summary>
        private void OnContentShareCanceledEvent(object sender, ContentShareCanceledEventArgs args)
        {
            // Window handlers are detached before completing, so closing the windows during
            // cleanup cannot re-enter the window-closed handler.
            this.UnsubscribeFromWindowEvents();
            this.SetCanceled(ContentShareSelectionResult.UserCanceled);
        }

        ///<summary>
        ///Handles user selected content share event
        ///</summary>
        private void OnContentShareSelectedEvent(object sender, ContentShareSelectedEventArgs args)
        {
            // Null event args yield a null selection, which SetSelection treats as a user cancel.
            this.UnsubscribeFromWindowEvents();
            SetSelection(args?.Selection);
        }

        /// <summary>
        /// Handles the window closed event.
        /// </summary>
        private void OnContentShareSelectorWindowClosed(object sender, EventArgs e)
        {
            // Closing any single overlay cancels the whole operation; Cleanup then closes the
            // remaining windows.
            this.UnsubscribeFromWindowEvents();
            this.SetCanceled(ContentShareSelectionResult.UserCanceled);
        }

        /// <summary>
        /// Handles key down event for the content selector windows.
        /// </summary>
        private void OnContentShareSelectorPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape does not detach handlers here; ForceCloseAllWindowsInternal detaches them
                // before it closes the windows.
                this.SetCanceled(ContentShareSelectionResult.UserCanceled);
                return;
            }

            ScreenInfo screenInfo;
            // Return picks a screen only when exactly one display is mapped. Otherwise the key's
            // character is looked up among display numbers: with three monitors, pressing 2 gives
            // "2", the second monitor in DeviceName order.
            if (e.Key == Key.Return && keyToScreenInfo.Count == 1)
            {
                screenInfo = keyToScreenInfo.Values.FirstOrDefault();
            }
            else
            {
                var key = KeyboardUtilities.GetCharFromKey(e.Key).ToString();
                if (!keyToScreenInfo.ContainsKey(key))
                {
                    return;
                }

                screenInfo = keyToScreenInfo[key];
            }

            if (screenInfo == null)
            {
                return;
            }

            // The key path always yields a whole-desktop share of the chosen monitor, with its
            // number parsed from the device name.
            var monitorId = screenInfo.MonitorInfo.DeviceName;
            var selection = new ContentShareSelection
            {
                ShareType = UIContentShareType.Desktop,
                MonitorId = monitorId,
                MonitorNumber = MonitorUtilities.ParseMonitorNumber(monitorId)
            };

            SetSelection(selection);
        }

        /// <summary>
        /// Monitors are sorted by DeviceName and numbered from 1 in that order, which gives the
        /// keys used for keyboard selection. Only the monitor holding the main window, or the
        /// primary monitor if that lookup returns null, gets the app list, and only when
        /// showAppList is set.
        /// </summary>
        private List<ScreenInfo> GetScreenInfoList()
        {
            List<ScreenInfo> screenInfoList = new List<ScreenInfo>();
            try
            {
                var monitors = MonitorUtilities.GetMonitors();
                if (monitors.Count <= 0) 
                {
                    return screenInfoList;
                }

                var applicationWindow = this.applicationManager.AppMainWindow;
                var monitorForWindow = MonitorUtilities.GetMonitorFromWindow(applicationWindow) ??
                    monitors.FirstOrDefault(x => x.IsPrimary);
                // The input monitor is the same monitor as the window monitor.
                var monitorForInput = monitorForWindow;

                var monitorSorted = monitors.OrderBy(x => x.DeviceName);
                int displayNumber = 1;
                foreach (var monitorInfo in monitorSorted)
                {
                    if (monitorInfo == null)
                    {
                        continue;
                    }

                    // Device names are compared ordinally, ignoring case.
                    var isSameMonitor = monitorForInput != null &&
                        string.Compare(monitorForInput.DeviceName, monitorInfo.DeviceName, StringComparison.OrdinalIgnoreCase) == 0;
                    var screenInfo = new ScreenInfo
                    {
                        DisplayNumber = (displayNumber++).ToString(CultureInfo.InvariantCulture),
                        ShowAppList = this.showAppList && isSameMonitor,
                        MonitorInfo = monitorInfo
                    };

                    screenInfoList.Add(screenInfo);
                }
            }
            catch (Exception)
            {
            }

            // Any exception is swallowed and yields the list built so far, possibly empty;
            // ShowInternal faults the task when it is empty.
            return screenInfoList;
        }

        /// <summary>
        /// Sets the task result to the acquired ContentShareSelection instance.
        /// </summary>
        private void SetSelection(ContentShareSelection selection)
        {
            // The finally block closes the windows in every case, including when a Set method
            // throws; a second close after Cleanup finds an empty collection.
            try
            {
                if (selection != null)
                {
                    this.SetResolved(selection);
                }
                else
                {
                    this.SetCanceled(ContentShareSelectionResult.UserCanceled);
                }
            }
            catch (Exception ex)
            {
                // A failure while resolving or cancelling turns into a faulted task, through the
                // same completion source.
                this.SetException(ex);
            }
            finally
            {
                ForceCloseAllWindows();
            }
        }

        /// <summary>
        /// Performs all required cleanup operations.
        /// </summary>
        private void Cleanup()
        {
            // Cleanup can run inside the token's own callback (timeout or Close) and from any
            // thread. Nulling the source makes Close see no pending operation.
            this.cancellationTokenSource?.Dispose();
            this.cancellationTokenSource = null;
            this.cancellationTokenRegistration.Dispose();
            // The Dispose of a default registration does nothing, so repeated Cleanup calls are
            // harmless.
            this.cancellationTokenRegistration = new CancellationTokenRegistration();
            // Cleared so stale display keys cannot select a screen once the operation is over.
            this.keyToScreenInfo.Clear();
            ForceCloseAllWindows();
        }

        /// <summary>
        /// Resolves the task with the required result value.
        /// </summary>
        private void SetResolved(ContentShareSelection selection)
        {
            // Each of the three Set methods shares this guard: without a completion source there
            // is no task to complete, so Result becomes Exception and the call throws.
            if (this.taskCompletionSource == null)
            {
                Result = ContentShareSelectionResult.Exception;
                throw new InvalidOperationException("Invalid task completion source");
            }

            this.Result = ContentShareSelectionResult.Selected;
            var actualSelection = selection ?? new ContentShareSelection();

            // The event is posted to the thread pool before the task completes, so subscribers and
            // the awaiting caller proceed independently.
            this.FireSelectedEvent(actualSelection);
            // TrySetResult does nothing if the task has already completed, for example after a
            // timeout raced the selection.
            this.taskCompletionSource.TrySetResult(actualSelection);
            this.Cleanup();
        }

        /// <summary>
        /// Cancels the task with the required result value.
        /// </summary>
        private void SetCanceled(ContentShareSelectionResult result)
        {
            if (this.taskCompletionSource == null)
            {
                Result = ContentShareSelectionResult.Exception;
                throw new InvalidOperationException("Invalid task completion source");
            }

            this.Result = result;
            // The awaiting caller receives TaskCanceledException; Result carries the reason.
            this.taskCompletionSource.TrySetCanceled();
            this.Cleanup();
        }

        /// <summary>
        /// Faults the task with the required result value.
        /// </summary>
        private void SetException(Exception ex)
        {
            if (this.taskCompletionSource == null)
            {
                Result = ContentShareSelectionResult.Exception;
                throw new InvalidOperationException("Invalid task completion source");
            }

            this.Result = ContentShareSelectionResult.Exception;
            // The awaiting caller receives this exception when it awaits the task.
            this.taskCompletionSource.TrySetException(ex);
            this.Cleanup();
        }

        /// <summary>
        /// Unsubscribes all windows from window events.
        /// </summary>
        private void UnsubscribeFromWindowEvents()
        {
            // Monitor locks are reentrant, so this also works when called from
            // ForceCloseAllWindowsInternal, which already holds the lock.
            lock (this.objectLocker)
            {
                foreach (var item in this.windowCollection)
                {
                    if (item.Item1 != null)
                    {
                        item.Item1.Closed -= OnContentShareSelectorWindowClosed;
                        item.Item1.PreviewKeyDown -= OnContentShareSelectorPreviewKeyDown;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the task on the main dispatcher thread.
        /// </summary>
        private void Run(CancellationToken cancelllationToken)
        {
            // The token is checked both before posting and inside the dispatcher callback, because
            // a timeout or Close can happen in between; in either case the callback has already
            // completed the task, so nothing is shown.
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

                this.ShowInternal(cancelllationToken);
            });
        }

        /// <summary>
        /// Shows all content share overlay windows on all monitors.
        /// </summary>
        private void ShowInternal(CancellationToken cancelllationToken)
        {
            // Runs on the dispatcher thread. Each window is created minimized and not activated,
            // shown, fitted to its monitor and maximized, and every overlay is revealed only after
            // all windows exist.
            try
            {
                List<ScreenInfo> screenInfoList = GetScreenInfoList();
                if (screenInfoList.Count <= 0)
                {
                    this.SetException(new InvalidOperationException("No monitors available"));
                    return;
                }

                lock (this.objectLocker)
                {
                    // Drops entries from any earlier run before building the new set.
                    this.windowCollection.Clear();
                    foreach (var screeninfo in screenInfoList)
                    {
                        // On cancellation the remaining screens are skipped, but windows already
                        // created still reach the reveal loop; the close posted by Cleanup runs
                        // after this dispatcher work finishes.
                        if (cancelllationToken.IsCancellationRequested)
                        {
                            continue;
                        }

                        // Windows are topmost only when no debugger is attached.
                        bool topMost = !Debugger.IsAttached;
                        ContentShareOverlayViewModel viewModel;
                        if (screeninfo.ShowAppList)
                        {
                            viewModel = new ContentShareOverlayViewModel(
                                applicationManager, screeninfo, initialApplicationList, initialSelectedItem);
                            // Cleared after first use, so the initial list and selection reach at
                            // most one view model.
                            initialApplicationList = null;
                            initialSelectedItem = null;
                        }
                        else
                        {
                            viewModel = new ContentShareOverlayViewModel(applicationManager, screeninfo);
                        }

                        // View-model handlers are removed in ForceCloseAllWindowsInternal; window
                        // handlers are removed in UnsubscribeFromWindowEvents.
                        viewModel.CanceledEvent += OnContentShareCanceledEvent;
                        viewModel.SelectedEvent += OnContentShareSelectedEvent;
                        var window = new ContentShareOverlayWindow(viewModel)
                        {
                            ShowInTaskbar = false,
                            ShowActivated = false,
                            Topmost = topMost,
                            WindowState = WindowState.Minimized
                        };

                        window.Closed += OnContentShareSelectorWindowClosed;
                        window.PreviewKeyDown += OnContentShareSelectorPreviewKeyDown;

                        var item = new
                        Tuple<ContentShareOverlayWindow, ContentShareOverlayViewModel>(window, viewModel);
                        this.windowCollection.Add(item);

                        var displayNumber = screeninfo.DisplayNumber;
                        if (!string.IsNullOrEmpty(displayNumber))
                        {
                            // Maps a display number such as "1" to its screen, so the
                            // PreviewKeyDown handler can resolve the key pressed.
                            this.keyToScreenInfo[displayNumber] = screeninfo;
                        }

                        // The window is shown while minimized, then positioned on its monitor by
                        // ClipOrCenterWindowToMonitor, then maximized there.
                        window.Show();
                        MonitorUtilities.ClipOrCenterWindowToMonitor(window, screeninfo.MonitorInfo.Info, 2u);
                        window.WindowState = WindowState.Maximized;
                        WindowUtilities.BringWindowToTop(window);
                    }

                    // Make all windows visible simultaneously.
                    foreach (var item in this.windowCollection)
                    {
                        // Setting ShowOverlay only after every window exists makes all monitors
                        // change at once.
                        item.Item1.ShowOverlay = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building windows faults the task, and SetException's Cleanup
                // closes the windows created so far.
                this.SetException(ex);
            }
        }

        /// <summary>
        /// Forces all windows to shut down gracefully.
        /// </summary>
        private void ForceCloseAllWindows()
        {
            // WPF windows must be closed on their dispatcher thread. Calls from other threads,
            // such as the timeout callback, are posted, so windows can stay open briefly after the
            // task completes.
            if (applicationManager.Dispatcher.HasThreadAccess)
            {
                ForceCloseAllWindowsInternal();
                return;
            }

            applicationManager.Dispatcher.RunAsync(() =>
            {
                this.ForceCloseAllWindowsInternal();
            });
        }

        /// <summary>
        /// Forces all windows to shut down gracefully.
        /// </summary>
        private void ForceCloseAllWindowsInternal()
        {
            lock (this.objectLocker)
            {
                // Handlers are removed before Close, so the Closed events raised here do not call
                // SetCanceled again.
                UnsubscribeFromWindowEvents();

                foreach (var item in this.windowCollection)
                {
                    if (item.Item2 != null)
                    {
                        item.Item2.CanceledEvent -= OnContentShareCanceledEvent;
                        item.Item2.SelectedEvent -= OnContentShareSelectedEvent;
                    }

                    item.Item1?.Close();
                }

                this.windowCollection.Clear();
            }
        }

        /// <summary>
        /// Notifies result to the top level consumer.
        /// </summary>
        private void FireSelectedEvent(ContentShareSelection selection)
        {
            // With no subscribers, no copy is made and nothing is posted.
            if (this.SelectedEvent == null)
            {
                return;
            }

            ContentShareSelectedEventArgs eventArgs = new ContentShareSelectedEventArgs
            {
                Selection = selection?.DeepCopy()
            };

            // The handler runs on the thread pool and is not awaited, so its exceptions never
            // reach this manager.
            Task.Run(() =>
            {
                this.SelectedEvent?.Invoke(this, eventArgs);
            });
        }
    }
}
