/*
 * Shows one full-screen overlay window on each monitor so the user can pick what to share, and
 * returns the pick as an awaitable task. ShowAsync creates a TaskCompletionSource and a timed
 * CancellationTokenSource, then Run queues ShowInternal on the application dispatcher.
 * ShowInternal builds a view model and window for each screen and gives the app list, audio and
 * clip options only to the monitor of the main app window, or to the primary monitor as a
 * fallback. View model events, window closing, key presses and the token callback all end in
 * SetResolved, SetCanceled or SetException, which complete the task and call Cleanup to close and
 * dispose every overlay. windowCollection and keyToScreenInfo are shared by these paths, and
 * objectLocker guards the window list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Events.ContentSharing;
using System.Diagnostics;
using SeldaNix.AppUI.Utilities;
using SeldaNix.AppUI.Views;
using SeldaNix.AppUI.ViewModels.Collaboration;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Windows.Common.Native;
using SeldaNix.Windows.Common.Utilities;
using SeldaNix.Common.Utilities;
using SeldaNix.Logging.Interfaces;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using Newtonsoft.Json;

namespace SeldaNix.AppUI.Managers.Collaboration
{
    public sealed class ContentShareOverlayWindowManager : IDisposable
    {
        /// <summary>
        /// Guards windowCollection while overlays are built, unsubscribed and force-closed. Monitor
        /// locks are re-entrant, so the nested locks taken inside these paths on the same thread do
        /// not deadlock.
        /// </summary>
        private readonly object objectLocker = new object();
        private readonly ILogger logger = new SeldaNix.Logging.LazyLogger<ContentShareOverlayWindowManager>();
        private readonly IApplicationManager applicationManager;
        private readonly IActiveSessionManager activeSessionManager;

        /// <summary>
        /// Pairs each overlay window (Item1) with its view model (Item2), with one entry for each
        /// screen shown. ClearWindowCollection disposes the view models and empties the list.
        /// </summary>
        private readonly List<Tuple<ContentShareOverlayWindow, ContentShareOverlayViewModel>> windowCollection = new List<Tuple<ContentShareOverlayWindow, ContentShareOverlayViewModel>>();
        /// <summary>
        /// Maps a screen's DisplayNumber text to that screen, so a key whose character matches
        /// selects the whole desktop of that monitor. For example, DisplayNumber "2" plus a press
        /// of the 2 key selects monitor two.
        /// </summary>
        private readonly Dictionary<string, ScreenInfo> keyToScreenInfo = new Dictionary<string, ScreenInfo>();
        private readonly IWeatherPersonModeManager weatherPersonModeManager;

        /// <summary>
        /// When false, the app list methods below log a warning and return early, and no overlay
        /// shows the app list.
        /// </summary>
        private readonly bool showAppList;

        /// <summary>
        /// Backs the task that ShowAsync returns. Completion always goes through the Try methods,
        /// so once the task is done any later outcome, such as a timeout after a selection, is
        /// ignored.
        /// </summary>
        private TaskCompletionSource<ContentShareSelection> taskCompletionSource;
        /// <summary>
        /// Carries the timeout. Its registered callback turns a timeout or a Close into a canceled
        /// task. Cleanup disposes it and sets it to null.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private CancellationTokenRegistration cancellationTokenRegistration;
        
        /// <summary>
        /// Preselection for the app list. It is handed to the first view model built for the
        /// selected monitor and then cleared, so no later view model receives it.
        /// </summary>
        private ContentShareSelection initialSelectedItem;
        private readonly bool canShareAudio;
        private bool canShareVideoClip;
        private IEnumerable<ApplicationDescriptor> initialDescriptors;
        private ScreensInfoSource screensInfo;
        private VideoFlowState videoSettings;

        public event EventHandler<ContentShareSelectedEventArgs> SelectedEvent;
        public event EventHandler<ShareComputerSoundEventArgs> ShareComputerSoundEvent;
        public event EventHandler ShareVideoClipRequestedEvent;
        public event EventHandler<OverlayWindowsRenderedEventArgs> OverlaysRenderedEvent;

        /// <summary>
        /// Reason the last show ended: None while pending, then Selected, UserCanceled, Timeout,
        /// Aborted or Exception. Callers need it because a canceled task does not say why it was
        /// canceled.
        /// </summary>
        public ContentShareSelectionResult Result { get; private set; }
        /// <summary>
        /// Holds the last value reported by any overlay's ShareComputerSoundEvent. SetResolved
        /// copies it into the selection's EnableAudioSharing.
        /// </summary>
        public bool ShareComputerSound { get; private set; }

        /// <summary>
        /// Same as the full constructor, but with no initial selection.
        /// </summary>
        public ContentShareOverlayWindowManager(IApplicationManager applicationManager, IActiveSessionManager activeSessionManager, bool showAppList,
            bool canShareAudio, bool canShareVideoClip, IEnumerable<ApplicationDescriptor> descriptors, ScreensInfoSource screensInfo,
            VideoFlowState videoSettings, IWeatherPersonModeManager weatherPersonModeManager)
            : this(applicationManager, activeSessionManager, showAppList, null, canShareAudio, canShareVideoClip, descriptors, screensInfo, videoSettings, weatherPersonModeManager)
        { }

        /// <summary>
        /// Only the two managers are checked for null. No windows are created until ShowAsync runs.
        /// </summary>
        public ContentShareOverlayWindowManager(IApplicationManager applicationManager, IActiveSessionManager activeSessionManager, bool showAppList,
            ContentShareSelection initialSelection, bool canShareAudio, bool canShareVideoClip,
            IEnumerable<ApplicationDescriptor> descriptors, ScreensInfoSource screensInfo, VideoFlowState videoSettings, IWeatherPersonModeManager weatherPersonModeManager)
        {
            if (applicationManager == null)
            {
                throw new ArgumentNullException("applicationManager", "Failed to create content share selector window manager");
            }

            if (activeSessionManager == null)
            {
                throw new ArgumentNullException("activeSessionManager", "Failed to create content share selector window manager");
            }

            this.initialDescriptors = descriptors;
            this.screensInfo = screensInfo;
            this.applicationManager = applicationManager;
            this.activeSessionManager = activeSessionManager;
            this.weatherPersonModeManager = weatherPersonModeManager;
            this.showAppList = showAppList;
            this.canShareAudio = canShareAudio;
            this.canShareVideoClip = canShareVideoClip;
            this.videoSettings = videoSettings;
            
            // The initial selection is kept only when the app list is shown. Otherwise
            // initialSelectedItem stays null and every view model is built without a preselection.
            if(this.showAppList  && initialSelection != null)
            {                
                this.initialSelectedItem = initialSelection.DeepCopy();
            }
        }

        #region IDisposable

        private bool disposedValue;

        /// <summary>
        /// Standard dispose pattern. Only the explicit Dispose path runs Cleanup. The finalizer
        /// path just marks the object as disposed, because Cleanup touches the token source,
        /// windows and dispatcher, which are managed objects.
        /// </summary>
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

        ~ContentShareOverlayWindowManager()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// With InfiniteTimeSpan the token never fires on its own, so only a selection, a cancel,
        /// Close or an error completes the task.
        /// </summary>
        public async Task<ContentShareSelection> ShowAsync()
        {
            return await this.ShowAsync(Timeout.InfiniteTimeSpan).ConfigureAwait(false);
        }

        public async Task<ContentShareSelection> ShowAsync(TimeSpan timeout)
        {
            // The source is set here and never reset to null, so this check rejects any call made
            // after a previous ShowAsync on this instance.
            if (this.taskCompletionSource != null)
            {
                throw new InvalidOperationException("Operation already in progress");
            }

            // Result is reset to None so the token callback can tell a plain timeout from Close,
            // which sets Aborted before it cancels.
            this.Result = ContentShareSelectionResult.None;
            this.taskCompletionSource = new TaskCompletionSource<ContentShareSelection>();
            // With a debugger attached the timeout is always five minutes, whatever the argument,
            // including InfiniteTimeSpan.
            this.cancellationTokenSource = Debugger.IsAttached ?
                                            new CancellationTokenSource(TimeSpan.FromMinutes(5)) :
                                            new CancellationTokenSource(timeout);
            // Runs on the thread that cancels, which is a timer thread for a timeout or the
            // caller's thread for Close. A Result still at None means the timeout elapsed. Aborted
            // set by Close is kept.
            this.cancellationTokenRegistration = this.cancellationTokenSource.Token.Register(() =>
            {
                var result = this.Result == ContentShareSelectionResult.None ?
                    ContentShareSelectionResult.Timeout :
                    this.Result;

                this.SetCanceled(result);
            });

            // Asynchronous processing
            this.Run(this.cancellationTokenSource.Token);

            // A canceled outcome surfaces to the caller as a TaskCanceledException, and a failure
            // rethrows the stored exception.
            return await this.taskCompletionSource.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Brings the primary monitor's overlay to the foreground. Any exception is logged rather
        /// than thrown.
        /// </summary>
        public void ActivatePrimaryWindow()
        {
            try
            {
                if (!showAppList)
                {
                    logger.Warn("Failed to activate the primary window. App list is disabled.");
                    return;
                }

                var wnd = this.windowCollection.FirstOrDefault(i => i.Item2.MonitorInfo.IsPrimary)?.Item1;

                if (wnd == null)
                {
                    logger.Error("Cannot find Overlay with app list.");
                    return;
                }

                WindowUtilities.BringWindowToTop(wnd);

                logger.Info("Window is activated.");
            }
            catch (Exception ex)
            {
                logger.Error($"Cannot activate window {ex}");
            }
        }

        /// <summary>
        /// While a token source exists, Close marks Aborted and cancels, which runs the callback
        /// and so SetCanceled and Cleanup. Before ShowAsync, or after Cleanup has nulled the
        /// source, it cleans up directly and resets Result. If Cleanup disposes the source between
        /// the check and Cancel, the resulting ObjectDisposedException is ignored.
        /// </summary>
        public void Close()
        {
            try
            {
                if (this.cancellationTokenSource != null && this.cancellationTokenSource.Token.CanBeCanceled)
                {
                    this.Result = ContentShareSelectionResult.Aborted;
                    this.cancellationTokenSource?.Cancel();
                }
                else
                {
                    this.Cleanup();
                    this.Result = ContentShareSelectionResult.None;
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Clears the flag on each view model only. This manager's own ShareComputerSound keeps its
        /// last reported value.
        /// </summary>
        public void ResetShareAudioState()
        {
            foreach (var item in this.windowCollection)
            {
                if (item.Item2 != null)
                {
                    item.Item2.ShareComputerSound = false;
                }
            }
        }
        /// <summary>
        /// Returns the overlay for the primary monitor. Returns null when the app list is disabled
        /// or no overlay is on a primary monitor.
        /// </summary>
        public Window GetMainOverlayWindow()
        {
            if(!this.showAppList)
            {
                logger.Warn("Failed to get the main overlay window. App list is disabled.");
                return null;
            }

            foreach (var item in this.windowCollection)
            {
                if (item.Item2 != null && item.Item2.MonitorInfo.IsPrimary)
                {
                    return item.Item1;
                }
            }
            return null;
        }

        /// <summary>
        /// Applies only to entries that have a view model.
        /// </summary>
        public void SetTopmost(bool value)
        {
            foreach (var item in this.windowCollection)
            {
                if (item.Item2 != null)
                {
                    item.Item1.Topmost = value;
                }
            }
        }

        /// <summary>
        /// Turns sharing on or off through each overlay's view model.
        /// </summary>
        public void EnableSharing(bool value)
        {
            foreach (var item in this.windowCollection)
            {
                if (item.Item2 != null)
                {
                    item.Item2.IsSharingPossible = value;
                }
            }
        }

        /// <summary>
        /// Sets opacity only on the first primary-monitor view model, then stops. Overlays on other
        /// monitors keep their opacity.
        /// </summary>
        public void SetWindowsOpacity(double value)
        {
            if (!this.showAppList)
            {
                logger.Warn("Failed to set windows opacity. App list is disabled.");
                return;
            }

            foreach (var item in this.windowCollection)
            {
                if (item.Item2 != null && item.Item2.MonitorInfo.IsPrimary)
                {
                    item.Item2.Opacity = value;
                    return;
                }
            }
        }

        /// <summary>
        /// Reloads the application list in the primary monitor's overlay only. The loop stops at
        /// the first primary entry, whether or not that entry has a list.
        /// </summary>
        public async Task UpdateAppList(Dictionary<int, ApplicationDescriptor> applications)
        {
            if (!this.showAppList)
            {
                logger.Warn("Fialed to UpdateAppList. App list is disabled.");
                return;
            }

            foreach (var item in this.windowCollection)
            {
                if (item.Item2 != null)
                {
                    if(item.Item2.MonitorInfo != null && item.Item2.MonitorInfo.IsPrimary)
                    {
                        var applicationListViewModel = item.Item2.ApplicationList;

                        if(applicationListViewModel != null)
                        {
                            await applicationListViewModel.LoadAsync(applications);
                        }

                        break;
                    }                  
                }
            }
        }

        /// <summary>
        /// The view model reported a cancel. Window events are detached first, so closing the
        /// remaining windows during cleanup does not raise Closed back into SetCanceled.
        /// </summary>
        private void OnContentShareCanceledEvent(object sender, ContentShareCanceledEventArgs args)
        {
            this.UnsubscribeFromWindowEvents();
            this.SetCanceled(ContentShareSelectionResult.UserCanceled);
        }

        /// <summary>
        /// A null selection, or null args, reaches SetSelection as null and ends as UserCanceled.
        /// </summary>
        private void OnContentShareSelectedEvent(object sender, ContentShareSelectedEventArgs args)
        {
            this.UnsubscribeFromWindowEvents();
            this.SetSelection(args?.Selection);
        }

        /// <summary>
        /// Closing any one overlay cancels the whole pick. Unsubscribing first stops the other
        /// windows' Closed events from re-entering as they are force-closed.
        /// </summary>
        private void OnContentShareSelectorWindowClosed(object sender, EventArgs e)
        {
            this.UnsubscribeFromWindowEvents();
            this.SetCanceled(ContentShareSelectionResult.UserCanceled);
        }

        /// <summary>
        /// Escape cancels. Any other key is turned into its character and looked up in
        /// keyToScreenInfo. For example, pressing 1 while a screen has DisplayNumber "1" builds a
        /// Desktop selection with that monitor's device name and number. Keys with no mapping are
        /// left unhandled.
        /// </summary>
        private void OnContentShareSelectorPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.SetCanceled(ContentShareSelectionResult.UserCanceled);
                return;
            }

            var key = KeyboardUtilities.GetCharFromKey(e.Key).ToString();

            if (!keyToScreenInfo.ContainsKey(key))
                return;

            var screenData = keyToScreenInfo[ key ];
            if (screenData == null)
                return;

            var selection = new ContentShareSelection()
            {
                ShareType = UIContentShareType.Desktop,
                DeviceName = screenData.MonitorInfo.DeviceName,
                MonitorNumber = screenData.MonitorNumber
            };

            this.SetSelection(selection);
        }

        /// <summary>
        /// A failure in SetResolved faults the task through SetException. The finally block closes
        /// the windows even when completion itself failed. When SetResolved's Cleanup has already
        /// emptied the collection, this second close does nothing more than iterate an empty list.
        /// </summary>
        private void SetSelection(ContentShareSelection selection)
        {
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
                this.SetException(ex);
            }
            finally
            {
                this.ForceCloseAllWindows();
            }
        }

        /// <summary>
        /// Can run several times, from completion, SetSelection, Close and Dispose. The
        /// registration is replaced with a default one, so disposing it again does nothing. Keys
        /// are cleared so no stale mapping can select a screen, and windows are closed last.
        /// </summary>
        private void Cleanup()
        {
            this.cancellationTokenSource?.Dispose();
            this.cancellationTokenSource = null;

            this.cancellationTokenRegistration.Dispose();
            this.cancellationTokenRegistration = new CancellationTokenRegistration();
            
            keyToScreenInfo.Clear();

            this.ForceCloseAllWindows();
        }

        /// <summary>
        /// Result is set before the event fires, so subscribers see Selected. The audio flag is
        /// written onto the given selection object itself before it is passed to the event and the
        /// task.
        /// </summary>
        private void SetResolved(ContentShareSelection selection)
        {
            if (this.taskCompletionSource == null)
            {
                this.Result = ContentShareSelectionResult.Exception;
                throw new InvalidOperationException("Invalid task completion source");
            }

            this.Result = ContentShareSelectionResult.Selected;
            var newSelection = selection ?? new ContentShareSelection();
            newSelection.EnableAudioSharing = ShareComputerSound;
            this.FireSelectedEvent(newSelection);
            this.taskCompletionSource?.TrySetResult(newSelection);
            
            this.Cleanup();
        }

        /// <summary>
        /// Callers awaiting ShowAsync get a TaskCanceledException and read Result for the reason,
        /// for example UserCanceled or Timeout.
        /// </summary>
        private void SetCanceled(ContentShareSelectionResult result)
        {
            if (this.taskCompletionSource == null)
            {
                this.Result = ContentShareSelectionResult.Exception;
                throw new InvalidOperationException("Invalid task completion source");
            }

            this.Result = result;
            this.taskCompletionSource?.TrySetCanceled();
            this.Cleanup();
        }

        /// <summary>
        /// Faults the pending task with the error, marks Exception, and closes every overlay.
        /// </summary>
        private void SetException(Exception ex)
        {
            if (this.taskCompletionSource == null)
            {
                this.Result = ContentShareSelectionResult.Exception;
                throw new InvalidOperationException("Invalid task completion source");
            }

            this.Result = ContentShareSelectionResult.Exception;
            this.taskCompletionSource?.TrySetException(ex);
            this.Cleanup();
        }

        /// <summary>
        /// Detaches only the window-level Closed and PreviewKeyDown handlers. View model events
        /// stay attached until ForceCloseAllWindowsInternal removes them.
        /// </summary>
        private void UnsubscribeFromWindowEvents()
        {
            lock(this.objectLocker)
            {
                foreach(var item in this.windowCollection)
                {
                    if(item.Item1 != null)
                    {
                        item.Item1.Closed -= this.OnContentShareSelectorWindowClosed;
                        item.Item1.PreviewKeyDown -= this.OnContentShareSelectorPreviewKeyDown;
                    }
                }
            }
        }

        /// <summary>
        /// The token is checked both before queueing and again on the dispatcher, because a timeout
        /// or Close can happen in between. The queued task is not awaited, and ShowInternal catches
        /// its own errors.
        /// </summary>
        private void Run(CancellationToken cancelllationToken)
        {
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
        /// Runs on the dispatcher thread. It builds one overlay per screen and reports the
        /// placements through OverlaysRenderedEvent.
        /// </summary>
        private void ShowInternal(CancellationToken cancellationToken)
        {
            Collection<OverlayWindowInfo> overlaysList;

            try
            {
                overlaysList = new Collection<OverlayWindowInfo>();
                
                logger.Info("Loading Screen Info List");

                var screenInfoCollection = screensInfo.GetScreensInfoList();

                // With no screens no window is created and the pending task fails.
                if(screenInfoCollection.Count <= 0)
                {
                    logger.Info("Loading Screen Info List is empty. Exiting function [ShowInternal]...");
                    this.SetException(new InvalidOperationException("No monitors available"));
                    return;
                }

                // The selected monitor is the one holding the app's main window. If that is null,
                // the first primary screen in the loop takes its place.
                var usedMonitor = MonitorUtilities.GetMonitorFromWindow(this.applicationManager.AppMainWindow);

                lock (this.objectLocker)
                {
                    this.ClearWindowCollection();

                    foreach (var screenInfo in screenInfoCollection)
                    {
                        // Cancellation during the loop skips the remaining screens.
                        // OverlaysRenderedEvent is still raised for the windows already shown.
                        if(cancellationToken.IsCancellationRequested)
                        {
                            logger.Info("cancellationToken recieved... skipping current screen");
                            continue;
                        }


                        #region Serialize Screen Info Add
                        // Logging the screen details is best effort, and a serialization error is
                        // ignored.
                        try
                        {
                            var screenInfoJson = JsonConvert.SerializeObject(screenInfo, Formatting.Indented);

                            logger.Info(screenInfoJson);
                        }
                        catch (Exception)
                        {
                        }
                        #endregion

                        // While debugging, the overlays are not topmost, so they cannot cover the
                        // debugger.
                        var topmost = !Debugger.IsAttached;

                        if (usedMonitor == null && screenInfo.MonitorInfo.IsPrimary)
                        {
                            usedMonitor = screenInfo.MonitorInfo;
                        }

                        // Screens are matched by device name. If no monitor could be chosen,
                        // because there is no main window monitor and no primary screen, no
                        // overlay gets the app list, audio or clip options.
                        var currentMonitorSelected = usedMonitor != null && usedMonitor.DeviceName == screenInfo.MonitorInfo.DeviceName;

                        ContentShareOverlayViewModel vm;
                        // The full view model, with preselection and descriptors, is built only
                        // for the selected monitor and only when at least one option needs it.
                        if ((showAppList || canShareAudio || canShareVideoClip) && currentMonitorSelected)
                        {
                            vm = new ContentShareOverlayViewModel(this.applicationManager, this.activeSessionManager, screenInfo, this.initialSelectedItem, this.initialDescriptors, this.screensInfo, this.weatherPersonModeManager);
                            this.initialSelectedItem = null;
                        }
                        else
                        {
                            vm = new ContentShareOverlayViewModel(this.applicationManager, this.activeSessionManager, screenInfo, this.screensInfo, this.weatherPersonModeManager);
                        }

                        // Disable applist for some of overlay windows
                        vm.IsAppListVisible = this.showAppList && currentMonitorSelected;

                        // Enable audio and share clip for the selected monitor only
                        vm.CanShareAudio = this.canShareAudio && currentMonitorSelected;
                        vm.CanShareClip = this.canShareVideoClip && currentMonitorSelected;
                        // The weather person mode flags depend only on global state, so every
                        // overlay gets the same values.
                        vm.CanSwitchToWeatherPersonMode = this.weatherPersonModeManager.IsWeatherPersonModeVisible && !this.videoSettings.VideoDisabled;
                        vm.ShowWeatherPersonModePopUp = this.weatherPersonModeManager.IsWeatherPersonModeVisible && this.videoSettings.VideoMuted && !this.videoSettings.VideoDisabled;

                        #region Events
                        vm.CanceledEvent += this.OnContentShareCanceledEvent;
                        vm.SelectedEvent += this.OnContentShareSelectedEvent;
                        vm.ShareComputerSoundEvent += this.OnShareComputerSoundEvent;
                        vm.ShareVideoClipRequestedEvent += this.OnShareClipRequestedEvent;
                        #endregion

                        // The window is created tiny at a manual position. Real placement waits
                        // for SourceInitialized, when a native handle exists.
                        var wnd = new ContentShareOverlayWindow(vm)
                        {
                            ShowInTaskbar = false,
                            ShowActivated = false,
                            Topmost = topmost,
                            Width = 10,
                            Height = 10,
                            WindowStartupLocation = WindowStartupLocation.Manual,
                            WindowState = WindowState.Normal
                        };

                        wnd.Closed += this.OnContentShareSelectorWindowClosed;
                        wnd.SourceInitialized += (sender, args) =>
                        {
                            // Moves the window to the top-left of the monitor's work area without
                            // resizing, reordering or activating it. Maximizing it afterwards
                            // makes it fill that monitor.
                            WindowNativeMethods.SetWindowPos(new WindowInteropHelper(wnd).Handle, IntPtr.Zero, screenInfo.MonitorInfo.WorkArea.Left, screenInfo.MonitorInfo.WorkArea.Top,
                                                             0, 0, SWP.NOSIZE | SWP.NOZORDER | SWP.NOACTIVATE);

                            logger.Info($"Window is initialized. Window Left: {wnd.Left}; Window Top: {wnd.Top}");

                            wnd.WindowState = WindowState.Maximized;

                            logger.Info("Window State chaged to Maximized. Activating window...");

                            WindowUtilities.BringWindowToTop(wnd);

                            logger.Info("Window is activated.");

                            // Entries are added from SourceInitialized, which WPF raises while
                            // Show creates the native window. So each window shown in the loop
                            // contributes one entry before the event below fires.
                            overlaysList.Add(new OverlayWindowInfo
                            {
                                DisplayName = screenInfo.MonitorInfo.DeviceName,
                                Width = wnd.Width,
                                Height = wnd.Height,
                                Left = wnd.Left,
                                Top = wnd.Top
                            });
                        };

                        wnd.PreviewKeyDown += this.OnContentShareSelectorPreviewKeyDown;

                        var tuple = new Tuple<ContentShareOverlayWindow, ContentShareOverlayViewModel>(wnd, vm);
                        this.windowCollection.Add(tuple);

                        // Screens without a DisplayNumber get no shortcut key. A duplicate number
                        // maps to the later screen.
                        var index = screenInfo.DisplayNumber;
                        if (!string.IsNullOrEmpty(index))
                        {
                            this.keyToScreenInfo[index] = screenInfo;
                        }

                        wnd.Show();
                    }

                    // Overlays become visible only after every window in the loop exists.
                    foreach(var item in this.windowCollection)
                    {
                        item.Item1.ShowOverlay = true;
                    }

                    // Raised on the dispatcher thread while objectLocker is held.
                    this.OverlaysRenderedEvent?.Invoke(this, new OverlayWindowsRenderedEventArgs(overlaysList));
                }

            }
            catch (Exception ex)
            {
                // Any failure faults the task, and Cleanup closes whatever windows were already
                // created.
                this.SetException(ex);
            }
        }

        /// <summary>
        /// Records the choice for SetResolved and forwards the event with the view model as sender.
        /// </summary>
        private void OnShareComputerSoundEvent(object sender, ShareComputerSoundEventArgs e)
        {
            this.ShareComputerSound = e.ShareComputerSound;
            this.ShareComputerSoundEvent?.Invoke(sender, e);
        }

        private void OnShareClipRequestedEvent(object sender, EventArgs e)
        {
            this.ShareVideoClipRequestedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Windows belong to the dispatcher thread, but the token callback can call this from a
        /// timer thread. In that case closing is queued and happens after Cleanup has returned.
        /// </summary>
        private void ForceCloseAllWindows()
        {
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                this.ForceCloseAllWindowsInternal();
                return;
            }

            this.applicationManager.Dispatcher.RunAsync(this.ForceCloseAllWindowsInternal);
        }

        /// <summary>
        /// Detaches every handler before Close, so the windows' own Closed events cannot trigger
        /// another cancel. It then disposes the view models.
        /// </summary>
        private void ForceCloseAllWindowsInternal()
        {
            lock (this.objectLocker)
            {
                this.UnsubscribeFromWindowEvents();

                foreach (var item in windowCollection)
                {
                    if (item.Item2 != null)
                    {
                        item.Item2.CanceledEvent -= this.OnContentShareCanceledEvent;
                        item.Item2.SelectedEvent -= this.OnContentShareSelectedEvent;
                        item.Item2.ShareComputerSoundEvent -= this.OnShareComputerSoundEvent;
                        item.Item2.ShareVideoClipRequestedEvent -= this.OnShareClipRequestedEvent;
                    }

                    item.Item1?.Close();
                }

                this.ClearWindowCollection();

            }
        }

        /// <summary>
        /// Disposes the view models and empties the list, but does not close the windows. At the
        /// start of ShowInternal this drops any leftover entries.
        /// </summary>
        private void ClearWindowCollection()
        {
            if (windowCollection == null || windowCollection.Count == 0)
            {
                return;
            }

            foreach (var overlayVM in this.windowCollection.Select(tuple => tuple.Item2))
            {
                overlayVM?.Dispose();
            }

            this.windowCollection.Clear();
        }

        /// <summary>
        /// Subscribers get a copy of the selection and run on the thread pool, so they may run
        /// after the ShowAsync task has completed. An exception from a handler stays in the
        /// discarded task and does not reach SetSelection.
        /// </summary>
        private void FireSelectedEvent(ContentShareSelection selection)
        {
            if (this.SelectedEvent == null)
            {
                return;
            }

            var eventArgs = new ContentShareSelectedEventArgs()
            {
                Selection = selection?.DeepCopy()
            };

            Task.Run(() =>
            {
                 this.SelectedEvent?.Invoke(this, eventArgs);
            });
        }
    }
}
