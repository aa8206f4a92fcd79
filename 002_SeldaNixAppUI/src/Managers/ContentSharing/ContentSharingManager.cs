/*
 * Coordinates screen and window sharing for the UI: it keeps a list of application descriptors
 * loaded in the background, shows overlay windows so the user can pick or confirm a screen, and
 * asks a media client proxy, resolved from the React Native context, to start the share. Start
 * schedules the first list load and, once it succeeds, reloads the list whenever the application
 * manager raises Activated; Stop tears everything down under one lock. The objectLocker guards
 * IsStarted, the application list, its loading flag and Selection. Content share events from the
 * proxy are re-raised as ContentSharingStartedEvent or ContentSharingUpdatedEvent on thread-pool
 * tasks, each carrying its own copy of the selection.
 */
namespace SeldaNix.AppUI.Managers.ContentSharing
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;

    using SeldaNix.ApplicationCore.DTOs;
    using SeldaNix.ApplicationCore.Interfaces;
    using SeldaNix.ApplicationCore.Utilities;
    using SeldaNix.AppUI.DTOs.ContentSharing;
    using SeldaNix.AppUI.Events.ContentSharing;
    using SeldaNix.AppUI.Exceptions.ContentSharing;
    using SeldaNix.AppUI.Views;
    using SeldaNix.Common.Utilities;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.Interfaces;
    using global::ReactNative.Bridge;

    using LazyLogger = SeldaNix.Logging.LazyLogger<ContentSharingManager>;
    #endregion

    /// <summary>
    /// Content sharing manager.
    /// </summary>
    public class ContentSharingManager : IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Used only to resolve the native module that hands out the media client proxy; unlike
        /// applicationManager it is not null-checked.
        /// </summary>
        private readonly ReactContext reactContext;

        /// <summary>
        /// Required; passed to both overlay window managers and the source of the Activated event
        /// that triggers list reloads.
        /// </summary>
        private readonly IApplicationManager applicationManager;

        #region Content Sharing
        /// <summary>
        /// Non-null only while ShowScreenSelectorOverlayWindowsAsync is running, so
        /// CloseScreenSelectorOverlayWindows can reach the open overlay from another call.
        /// </summary>
        private ContentShareOverlayWindowManager screenSelectorOverlayWindowManager;

        /// <summary>
        /// Non-null only while ShowScreenSelectedOverlayWindowAsync is running;
        /// CloseScreenSelectedOverlayWindow and Stop reach the open window through it.
        /// </summary>
        private ScreenSelectedWindowManager screenSelectedWindowManager;

        /// <summary>
        /// Null until a load returns a non-null result, and again after Stop; each successful load
        /// swaps in a new list rather than changing the old one.
        /// </summary>
        private List<ApplicationDescriptor> applicationList;

        /// <summary>
        /// Keeps list loads from overlapping: a load requested while one is running returns false
        /// at once instead of waiting.
        /// </summary>
        private bool isApplicationListLoading;
#endregion

        /// <summary>
        /// Set in a finally block so a Stop that throws still marks the manager disposed and later
        /// Dispose calls return early.
        /// </summary>
        private bool disposeValue;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the media client object.
        /// </summary>
        public IMediaClientProxy MediaClient
        {
            // Each read goes through GetMediaClient, so it may fetch a new proxy and subscribe to
            // its events when the cached one has expired.
            get
            {
                return this.GetMediaClient();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Guards IsStarted, applicationList, isApplicationListLoading and Selection across the
        /// thread-pool, overlay and event-handler threads that touch them.
        /// </summary>
        private readonly object objectLocker = new object();

        // Instance of logging wrapper.
        private readonly ILogger logger = new LazyLogger();
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSharingManager"/> class.
        /// </summary>
        /// <param name="reactContext">React context instance.</param>
        /// <param name="applicationManager">Application manager object.</param>
        public ContentSharingManager(
            ReactContext reactContext,
            IApplicationManager applicationManager)
        {
            this.reactContext = reactContext;

            // The check comes after reactContext is stored, so a null applicationManager throws
            // even with a valid context.
            if (applicationManager == null)
            {
                throw new ArgumentNullException("applicationManager", "Failed to create content sharing manager");
            }

            this.applicationManager = applicationManager;
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls, or a finalizer run after Dispose, do nothing.
            if (this.disposeValue)
            {
                return;
            }

            try
            {
                // Only an explicit Dispose calls Stop; the finalizer path skips it because Stop
                // touches other managed objects that may already be finalized.
                if (disposing)
                {
                    this.Stop();
                }
            }
            finally
            {
                this.disposeValue = true;
            }
        }

        ~ContentSharingManager()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose managed resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Stop has already run, so the finalizer would add nothing.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Events
        #region Content Sharing
        /// <summary>
        /// Occurs upon completion of a content sharing start.
        /// </summary>
        public event EventHandler<ContentShareSelectedEventArgs> ContentSharingStartedEvent;

        /// <summary>
        /// Occurs upon completion of a content sharing update.
        /// </summary>
        public event EventHandler<ContentShareSelectedEventArgs> ContentSharingUpdatedEvent;
        #endregion
        #endregion

        #region Public Properties
        #region Content Sharing
        /// <summary>
        /// Gets or sets if the media client is in a started state.
        /// </summary>
        public bool IsStarted { get; set; }

        /// <summary>
        /// Gets or sets the content share selection detail.
        /// </summary>
        public ContentShareSelection Selection { get; set; }

        /// <summary>
        /// Gets the application list.
        /// </summary>
        public Collection<ApplicationDescriptor> ApplicationList
        {
            get
            {
                return this.GetApplicationDescriptorCollection();
            }
        }
        #endregion
        #endregion

        #region Public Methods
        /// <summary>
        /// Start the media client processing.
        /// </summary>
        /// <returns>Return 'true' if the content sharing manager is already started, or if it has been
        /// successfully started.
        /// Returns 'false' otherwise.</returns>
        public bool Start()
        {
            lock (this.objectLocker)
            {
                // A second Start returns true at once without scheduling another load.
                if (this.IsStarted)
                {
                    return true;
                }
            }

            #region ContentSharingManager
            // Fire-and-forget: Start returns before the list is loaded and the task's result is
            // never observed, so Start reports true whether or not the load succeeds.
            Task.Run(async () =>
                     {
                         bool retVal = await this.LoadApplicationListAsync().ConfigureAwait(false);

                         // False when another load is already running or the load threw; the
                         // activation subscription is then left to whichever load succeeded.
                         if (!retVal)
                         {
                             return false;
                         }

                         this.SubscribeToApplicationEvents();
                         return true;
                     });

            // The check above and this set are separate lock blocks; if two Start calls race, the
            // loading flag makes the second load return false so only one subscription is made.
            lock (this.objectLocker)
            {
                this.IsStarted = true;
            }
            #endregion

            // Every path of Start returns true.
            return true;
        }

        /// <summary>
        /// Stop the content sharing.
        /// </summary>
        public void Stop()
        {
            lock (this.objectLocker)
            {
                this.IsStarted = false;

                #region Content Sharing
                // Done under the same lock as the state reset so an Activated reload cannot see a
                // half-stopped manager while Stop holds the lock.
                this.UnsubscribeFromApplicationEvents();

                // Collection<T> built from an IList wraps that list rather than copying it, so
                // this Clear also empties any collection earlier returned by ApplicationList.
                this.applicationList?.Clear();
                this.applicationList = null;
                this.isApplicationListLoading = false;

                this.screenSelectorOverlayWindowManager?.Dispose();
                this.screenSelectorOverlayWindowManager = null;

                // Disposing ScreenSelectedWindowManager runs its Cleanup, which completes a
                // pending ShowAsync with true and closes its window on the dispatcher thread.
                this.screenSelectedWindowManager?.Dispose();
                this.screenSelectedWindowManager = null;
                #endregion

                // The handler is detached before the proxy is disposed and cleared, so the next
                // MediaClient read fetches a fresh proxy and subscribes again.
                this.UnsubscribeFromMediaControllerEvents();

                this.mediaClientProxy?.Dispose();
                this.mediaClientProxy = null;
            }
        }

        #region Content Sharing
        /// <summary>
        /// Show the screen selector overlay windows.
        /// </summary>
        /// <param name="showAppList">If true show a list of available application.</param>
        /// <param name="timeout">Time to close overlay windows and set result to cancelled.</param>
        /// <returns>Task with selection details.</returns>
        public async Task<Tuple<ContentShareSelectionResult, ContentShareSelection>> ShowScreenSelectorOverlayWindowsAsync(
            bool showAppList,
            TimeSpan timeout)
        {
            // Stays None only if the overlay finishes without exception and its Result is None.
            var result = ContentShareSelectionResult.None;

            try
            {
                Collection<ApplicationDescriptor> appList = null;

                lock (this.objectLocker)
                {
                    if (this.applicationList != null)
                    {
                        // Made under the lock, but it wraps the current list; a later reload
                        // assigns a new list to the field, so this wrapper keeps the old entries.
                        appList = new Collection<ApplicationDescriptor>(this.applicationList);
                    }
                }

                // Create the overlay window.
                using (this.screenSelectorOverlayWindowManager = new ContentShareOverlayWindowManager(
                    this.applicationManager,
                    showAppList,
                    appList))
                {
                    // The field holds the manager for the whole await so
                    // CloseScreenSelectorOverlayWindows can end the wait from another call.
                    ContentShareSelection selection = await
                        this.screenSelectorOverlayWindowManager.ShowAsync(timeout)
                        .ConfigureAwait(false);

                    lock (this.objectLocker)
                    {
                        // Save the current selection.
                        this.Selection = selection?.DeepCopy();
                    }

                    // The outcome comes from the overlay manager, so a Selected result can arrive
                    // together with a null selection.
                    result = this.screenSelectorOverlayWindowManager.Result;

                    return new Tuple<ContentShareSelectionResult, ContentShareSelection>(result, selection);
                }
            }
            catch (TaskCanceledException)
            {
                // The catch runs before finally, so the field still refers to the manager and its
                // Result reports how the overlay ended.
                result = this.screenSelectorOverlayWindowManager.Result;
            }
            catch (Exception)
            {
                // Any other failure is reported as Exception with a null selection.
                result = ContentShareSelectionResult.Exception;
            }
            finally
            {
                // Runs on every path, including the early return inside the using block, so the
                // field is null again once the method returns.
                this.screenSelectorOverlayWindowManager?.Dispose();
                this.screenSelectorOverlayWindowManager = null;
            }

            // Reached only after a caught exception; the selection is always null here.
            return new Tuple<ContentShareSelectionResult, ContentShareSelection>(result, null);
        }

        /// <summary>
        /// Process a start presentation request by manual selection.
        /// </summary>
        /// <param name="showAppList">If true show a list of available application.</param>
        /// <param name="timeout">Time to close overlay windows and set result to cancelled.</param>
        /// <returns>Task with selection details.</returns>
        public async Task<Tuple<ContentShareSelectionResult, ContentShareSelection>> StartSelectScreenInteractionRequest(
            bool showAppList,
            TimeSpan timeout)
        {
            try
            {
                // Awaited without ConfigureAwait, so the code after it resumes on the captured
                // context.
                var selectionTuple = await this.ShowScreenSelectorOverlayWindowsAsync(showAppList, timeout);

                // A Selected result must carry a selection to get past this check.
                if (selectionTuple != null && (selectionTuple.Item2 != null || selectionTuple.Item1 != ContentShareSelectionResult.Selected))
                {
                    // Only a Selected result starts a share; None or Exception results are handed
                    // back with a null selection.
                    if (selectionTuple.Item1 == ContentShareSelectionResult.Selected)
                    {
                        var selection = selectionTuple.Item2;
                        // MediaClient is read twice, once here and once for the call; both reads
                        // go through GetMediaClient.
                        if (this.MediaClient != null)
                        {
                            // Always a Desktop share on the chosen monitor, whatever ShareType the
                            // selection holds; the copy in UserData comes back in the proxy's
                            // content share events and is read by OnMediaClientContentShareEvent.
                            var shareParams = new SeldaNix.MediaClient.DTOs.ContentShareSettings
                                                  {
                                                      ShareType = SeldaNix.MediaClient.DTOs.ContentShareType.Desktop,
                                                      MonitorDeviceName = selection.MonitorId,
                                                      UserData = selection.DeepCopy(),
                                                      SharingBorderSettings = new SeldaNix.MediaClient.DTOs.SharingBorderSettings()
                                                      {
                                                          SharingBorderStopText = SeldaNix.AppUI.Properties.Resources.ContentShare_InfoBar_StopSharing,
                                                          DesktopSharingTitleFormat = SeldaNix.AppUI.Properties.Resources.ContentShare_InfoBar_SharingThisScreen,
                                                          AppSharingTitleFormat = SeldaNix.AppUI.Properties.Resources.ContentShare_InfoBar_SharingApplication,
                                                          WinSharingTitleFormat = SeldaNix.AppUI.Properties.Resources.ContentShare_InfoBar_SharingWindow
                                                      }
                                                  };

                            // ConfigureAwait(true) resumes on the captured context after the share
                            // starts.
                            var shareInfo = await this.MediaClient.StartContentShareAsync(shareParams).ConfigureAwait(true);

                            // A null share info falls through to the Exception result below.
                            if (shareInfo != null)
                            {
                                return new Tuple<ContentShareSelectionResult, ContentShareSelection>(
                                    ContentShareSelectionResult.Selected,
                                    selection);
                            }
                        }
                    }
                    else
                    {
                        return new Tuple<ContentShareSelectionResult, ContentShareSelection>(selectionTuple.Item1, null);
                    }
                }
                else
                {
                    // Covers both a null tuple and a Selected result that carries no selection.
                    this.logger.Error("Failed to start presentation from interaction request - No selection details specified");
                }
            }
            catch (Exception ex)
            {
                this.logger.Error(string.Format("Failed to start presentation from interaction request - {0}", ex));
            }

            // Exception is also returned when there is no media client or the share start returned
            // null, not only when something threw.
            return new Tuple<ContentShareSelectionResult, ContentShareSelection>(ContentShareSelectionResult.Exception, null);
        }

        /// <summary>
        /// Process a start presentation request.
        /// </summary>
        /// <param name="selection">Share Selection detail.</param>
        /// <returns>Task with selection details.</returns>
        public async Task<Tuple<ContentShareSelectionResult, ContentShareSelection>> StartPresentationRequest(ContentShareSelection selection)
        {
            // Unlike StartSelectScreenInteractionRequest, no overlay is shown; the caller supplies
            // the selection directly.
            try
            {
                if (selection != null)
                {
                    // With no media client the method falls through to the Exception result.
                    if (this.MediaClient != null)
                    {
                        // ShareType is mapped through Convert, and both the application and window
                        // settings are filled in whatever the type, leaving the media client to
                        // use the ones that fit.
                        var shareParams = new SeldaNix.MediaClient.DTOs.ContentShareSettings
                                              {
                                                  ShareType = Convert(selection.ShareType),
                                                  MonitorDeviceName = selection.MonitorId,
                                                  AppSharing =
                                                      new SeldaNix.MediaClient.DTOs.ApplicationSharingSettings()
                                                          {
                                                              ApplicationName = selection.ApplicationName,
                                                              AppId = selection.ApplicationId
                                                          },
                                                  WinSharing =
                                                      new SeldaNix.MediaClient.DTOs.WindowSharingSettings()
                                                          {
                                                              WindowTitle = selection.WindowTitle,
                                                              WindowHandle = selection.WindowHandle
                                                          },
                                                  SharingBorderSettings = new SeldaNix.MediaClient.DTOs.SharingBorderSettings()
                                                  {
                                                      SharingBorderStopText = SeldaNix.AppUI.Properties.Resources.ContentShare_InfoBar_StopSharing,
                                                      DesktopSharingTitleFormat = SeldaNix.AppUI.Properties.Resources.ContentShare_InfoBar_SharingThisScreen,
                                                      AppSharingTitleFormat = SeldaNix.AppUI.Properties.Resources.ContentShare_InfoBar_SharingApplication,
                                                      WinSharingTitleFormat = SeldaNix.AppUI.Properties.Resources.ContentShare_InfoBar_SharingWindow
                                                  },
                                                  UserData = selection.DeepCopy()
                                              };

                        // Start the content share.
                        var shareInfo = await this.MediaClient.StartContentShareAsync(shareParams).ConfigureAwait(true);

                        // Success returns the caller's own selection object, while the media
                        // client keeps a deep copy in UserData.
                        if (shareInfo != null)
                        {
                            return new Tuple<ContentShareSelectionResult, ContentShareSelection>(
                                ContentShareSelectionResult.Selected,
                                selection);
                        }
                    }
                }
                else
                {
                    // A null selection is logged and reported as Exception.
                    this.logger.Error("Failed to start presentation from interaction request - No selection details specified");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the media client call, is logged with its
                // details and reported as Exception.
                this.logger.Error(string.Format("Failed to start presentation from interaction request - {0}", ex));
            }

            // Also the result for a missing media client or a null share info.
            return new Tuple<ContentShareSelectionResult, ContentShareSelection>(ContentShareSelectionResult.Exception, null);
        }

        /// <summary>
        /// Close the screen selector overlay windows
        /// </summary>
        public void CloseScreenSelectorOverlayWindows()
        {
            // Does nothing when no selector overlay is open.
            this.screenSelectorOverlayWindowManager?.Close();
        }

        /// <summary>
        /// Show the screen selected overlay text windowa for a specified monitor.
        /// </summary>
        /// <param name="monitorId">The ID for the monitor to show.</param>
        /// <param name="timeout">Time to close overlay window and set result to cancelled.</param>
        /// <param name="text">Overlay window text.</param>
        /// <returns>True if succeeded.</returns>
        public async Task<bool> ShowScreenSelectedOverlayWindowAsync(string monitorId, TimeSpan timeout, string text)
        {
            // Stays false when the overlay throws; ScreenSelectedWindowManager's task faults in
            // that case and the catch below swallows it.
            var result = false;

            try
            {
                // Create the overlay window.
                using (this.screenSelectedWindowManager = new ScreenSelectedWindowManager(this.applicationManager))
                {
                    // False when no monitor's DeviceName matches monitorId; true when the window
                    // closes, Escape is pressed or Close cancels it; the timeout is handed to the
                    // window itself.
                    result = await this.screenSelectedWindowManager.ShowAsync(monitorId, timeout, text)
                        .ConfigureAwait(true);
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
            finally
            {
                // Clears the field on every path, so CloseScreenSelectedOverlayWindow is a no-op
                // once this method has returned.
                this.screenSelectedWindowManager?.Dispose();
                this.screenSelectedWindowManager = null;
            }

            return result;
        }

        /// <summary>
        /// Close the screen selected overlay window.
        /// </summary>
        public void CloseScreenSelectedOverlayWindow()
        {
            // Cancelling the manager's token runs SetResolved(true), which ends the pending
            // ShowScreenSelectedOverlayWindowAsync with true.
            this.screenSelectedWindowManager?.Close();
        }

        #region Application Manager Events
        private void SubscribeToApplicationEvents()
        {
            // Detaching first keeps a repeated call from attaching the handler twice.
            this.UnsubscribeFromApplicationEvents();

            this.applicationManager.Activated += this.OnApplicationManagerActivated;
        }

        private void UnsubscribeFromApplicationEvents()
        {
            this.applicationManager.Activated -= this.OnApplicationManagerActivated;
        }

        /// <summary>
        /// async void event handler; LoadApplicationListAsync catches its own exceptions, and its
        /// result is ignored, so an activation during a running load is simply skipped.
        /// </summary>
        private async void OnApplicationManagerActivated(object sender, EventArgs e)
        {
            await this.LoadApplicationListAsync().ConfigureAwait(false);
        }
        #endregion
        #endregion

        #region Media Client Events
        private void OnMediaClientContentShareEvent(object sender, SeldaNix.MediaClient.Events.ContentShareEventArgs e)
        {
            // UserData is the ContentShareSelection copy set when the share started; any other
            // type yields a null selection in the event args.
            var selection = e.ContentShareInfo?.UserData as ContentShareSelection;

            // One copy per event, shared by all subscribers of that event, so they cannot change
            // the data the proxy holds.
            var eventArgs = new ContentShareSelectedEventArgs()
            {
                Selection = selection?.DeepCopy()
            };

            // Event types other than SendingStarted and SendingUpdated are ignored.
            switch (e.EventType)
            {
                case SeldaNix.MediaClient.DTOs.ContentShareEventType.SendingStarted:
                    if (this.ContentSharingStartedEvent != null)
                    {
                        // Raised on the thread pool so the proxy's event thread is not blocked by
                        // subscribers; the null check inside repeats because handlers may be
                        // removed before the task runs.
                        Task.Run(() =>
                        {
                            this.ContentSharingStartedEvent?.Invoke(this, eventArgs);
                        });
                    }

                    break;

                case SeldaNix.MediaClient.DTOs.ContentShareEventType.SendingUpdated:
                    if (this.ContentSharingUpdatedEvent != null)
                    {
                        Task.Run(() =>
                        {
                            this.ContentSharingUpdatedEvent?.Invoke(this, eventArgs);
                        });
                    }

                    break;
            }
        }
        #endregion

        /// <summary>
        /// Read without the lock; returns an empty collection when no list is loaded, otherwise a
        /// wrapper over the current list.
        /// </summary>
        private Collection<ApplicationDescriptor> GetApplicationDescriptorCollection()
        {
            if (this.applicationList == null)
            {
                return new Collection<ApplicationDescriptor>();
            }

            return new Collection<ApplicationDescriptor>(this.applicationList);
        }

        private async Task<bool> LoadApplicationListAsync()
        {
            lock (this.objectLocker)
            {
                // Returns false without waiting, which Start treats as "do not subscribe".
                if (this.isApplicationListLoading)
                {
                    return false;
                }

                this.isApplicationListLoading = true;
            }

            try
            {
                // Awaited outside the lock so the enumeration does not block other users of
                // objectLocker.
                var applications = await AppEnumerator.GetApplications(this.logger).ConfigureAwait(false);

                lock (this.objectLocker)
                {
                    // A null result keeps the previous list instead of clearing it.
                    if (applications != null)
                    {
                        this.applicationList = applications.Values.ToList();
                    }

                    this.isApplicationListLoading = false;
                }

                // True even when the enumeration returned null and the list was left unchanged.
                return true;
            }
            catch (Exception)
            {
                // Do nothing.
            }
            finally
            {
                lock (this.objectLocker)
                {
                    // Resets the flag on the exception path as well, so a failed load does not
                    // block later ones.
                    this.isApplicationListLoading = false;
                }
            }

            // Reached only after a caught exception.
            return false;
        }
        #endregion

        #region Private methods

        // Returns the React native module
        private WelvoNor.Interfaces.IWelvoNorModule GetMediaModule()
        {
            // Resolved on each call from the React context; used only by GetMediaClient.
            return this.reactContext.GetNativeModule<WelvoNor.Modules.WelvoNorModule>();
        }

        /// <summary>
        /// Cached proxy, replaced by GetMediaClient once it reports IsExpired and cleared by Stop.
        /// </summary>
        private IMediaClientProxy mediaClientProxy;

        // Get pointer to MediaClientProxy
        private IMediaClientProxy GetMediaClient()
        {
            // Reuses the cached proxy until it expires, so events stay attached to one instance.
            if (this.mediaClientProxy != null && !this.mediaClientProxy.IsExpired)
            {
                return this.mediaClientProxy;
            }

            // Initiate call and save pointer to media client
            this.mediaClientProxy = GetMediaModule().GetMediaControllerProxy();

            // Attaches the content share handler to each newly fetched proxy.
            this.SubscribeToMediaControllerEvents();

            return this.mediaClientProxy;
        }

        #region Media Client Events
        private void SubscribeToMediaControllerEvents()
        {
            // Detaching first prevents a double attach when the same proxy is subscribed again.
            this.UnsubscribeFromMediaControllerEvents();

            this.mediaClientProxy.ContentShareEvent += this.OnMediaClientContentShareEvent;
        }

        private void UnsubscribeFromMediaControllerEvents()
        {
            // Nothing to detach before a proxy has been fetched or after Stop cleared it.
            if (this.mediaClientProxy == null)
            {
                return;
            }

            this.mediaClientProxy.ContentShareEvent -= this.OnMediaClientContentShareEvent;
        }
        #endregion

        /// <summary>
        /// Maps the UI share type onto the media client's type one to one.
        /// </summary>
        private static SeldaNix.MediaClient.DTOs.ContentShareType Convert(UIContentShareType type)
        {
            switch (type)
            {
                case UIContentShareType.None:
                    return SeldaNix.MediaClient.DTOs.ContentShareType.None;

                case UIContentShareType.Desktop:
                    return SeldaNix.MediaClient.DTOs.ContentShareType.Desktop;

                case UIContentShareType.Application:
                    return SeldaNix.MediaClient.DTOs.ContentShareType.Application;

                case UIContentShareType.Window:
                    return SeldaNix.MediaClient.DTOs.ContentShareType.Window;

                case UIContentShareType.Whiteboard:
                    return SeldaNix.MediaClient.DTOs.ContentShareType.Whiteboard;
            }

            // Any value not listed above maps to None.
            return SeldaNix.MediaClient.DTOs.ContentShareType.None;
        }
        #endregion
    }
}
