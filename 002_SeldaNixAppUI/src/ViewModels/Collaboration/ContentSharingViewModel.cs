using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using SeldaNix.AppUI.Managers.Collaboration;
using SeldaNix.AppUI.Properties;
using SeldaNix.ApplicationCore.Events;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.Whiteboarding;
using SeldaNix.Windows.Common.Utilities;
using SeldaNix.Common.Utilities;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace SeldaNix.AppUI.ViewModels.Collaboration
{
    /// <summary>
    /// View model class for ContentSharingOverlayWindow.
    /// </summary>
    public class ContentSharingViewModel : BindableBase, IDisposable
    {
        private readonly IActiveSessionManager activeSessionManager;
        private readonly IWeatherPersonModeManager weatherPersonModeManager;
        private ContentShareSelection contentShareSelection;
        private ApplicationListViewModel applicationListViewModel;
        private ContentShareSelectionViewModel selectionViewModel;
        private CollaborationManager collaborationManager;
        private bool isRdcSessionActive;
        private bool isWhiteboardActive;
        private bool isShareAudioPopupOpen;
        private bool isShareVideoPopupOpen;
        private bool shareComputerSound;
        private bool сanShareAudio;
        private bool switchToWeatherPersonMode;
        private bool canSwitchToWeatherPersonMode;
        private bool showWeatherPersonModePopUp;
        private bool canShareVideoClip;
        private bool isSharingPaused;
        /// <summary>
        /// Serialises the selection SetSelection stores against the unload teardown. Its update of
        /// the application list runs on the dispatcher, like the unload command, so it cannot
        /// interleave with unsubscription and disposal of the list either.
        /// </summary>
        private readonly object objectLocker = new object();
        private double opacity = 1;
        private bool isSharingPossible = true;
        private DelegateCommand loadCommand;
        private DelegateCommand unloadCommand;
        private DelegateCommand switchScreenSelectedCommand;
        /// <summary>
        /// Set once by Dispose(bool), so a second Dispose call or the finalizer does nothing
        /// further.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Constructs a ContentSharingViewModel
        /// </summary>
        public ContentSharingViewModel(
            IApplicationManager applicationManager,
            IActiveSessionManager activeSessionManager,
            IWeatherPersonModeManager weatherPersonModeManager) 
            : this(applicationManager, activeSessionManager, null, weatherPersonModeManager)
        { }

        /// <summary>
        /// Constructs a ContentSharingViewModel
        /// </summary>
        public ContentSharingViewModel(
            IApplicationManager applicationManager,
            IActiveSessionManager activeSessionManager,
            CollaborationManager collaborationManager,
            IWeatherPersonModeManager weatherPersonModeManager)
        {
            if (applicationManager == null)
            {
                throw new ArgumentNullException(nameof(applicationManager), $"ApplicationManager argument is required");
            }

            // Rejected here because collaborationManager is dereferenced immediately below to
            // build the list and read the capability flags.
            if (collaborationManager == null)
            {
                throw new ArgumentNullException(nameof(collaborationManager), $"CollaborationManager argument is required");
            }

            this.activeSessionManager = activeSessionManager ?? throw new ArgumentOutOfRangeException(nameof(activeSessionManager));
            this.weatherPersonModeManager = weatherPersonModeManager ?? throw new ArgumentOutOfRangeException(nameof(weatherPersonModeManager));

            // These three subscriptions are removed only in DestroyApplicationListViewModel, which
            // runs on unload.
            this.weatherPersonModeManager.WeatherPersonModeEnableEvent += new EventHandler(OnWeatherPersonModeEvent);
            this.weatherPersonModeManager.WeatherPersonModePopUpEvent += new EventHandler(OnWeatherPersonModePopUpEvent);
            this.weatherPersonModeManager.WeatherPersonModeVisibleEvent += new EventHandler(OnWeatherPersonModeVisibleEvent);

            applicationListViewModel = new ApplicationListViewModel(
                applicationManager,
                collaborationManager.Selection,
                collaborationManager.AppDescriptors,
                collaborationManager.ScreensInfoSource)
            {
                Title = Properties.Resources.ContentShareOverlay_ActiveSharing_AppList_Title
            };

            applicationListViewModel.SelectedEvent += OnContentShareSelectedEvent;
            // Must follow creation of the list, because SetSelection forwards the selection to it.
            // It goes through Application.Current.Dispatcher, so construction needs a running WPF
            // Application.
            SetSelection(collaborationManager.Selection);

            this.collaborationManager = collaborationManager;

            // Any link in this chain may be null. In that case RDC stays inactive and session
            // updates are not tracked.
            IRdcManager rdcManager = collaborationManager.MediaClient?.CollaborationManager?.RdcManager;
            if (rdcManager != null)
            {
                // Seeds the RDC flag from the current state. Afterwards it changes only in
                // RdcManager_SessionUpdated.
                isRdcSessionActive = (rdcManager.State == RdcSessionState.SessionActive);
                rdcManager.SessionUpdated += RdcManager_SessionUpdated;
            }

            // Capability flags are read once here. Later changes come only through their property
            // setters.
            сanShareAudio = collaborationManager.CanShareAudio;

            canShareVideoClip = collaborationManager.CanShareVideoClip;

            // Presenter-overlay switching is offered only when the manager reports the mode
            // visible, video is not disabled, and the app is not in VDI mode.
            canSwitchToWeatherPersonMode = this.weatherPersonModeManager.IsWeatherPersonModeVisible && !collaborationManager.VideoFlowState.VideoDisabled && !(applicationManager.AppDetails.VdiMode);
            // Restores the choice that the ShareComputerSound setter persists.
            shareComputerSound = Settings.Default.ShareComputerSound;

            switchToWeatherPersonMode = weatherPersonModeManager.IsWeatherPersonModeEnabled;
            showWeatherPersonModePopUp = weatherPersonModeManager.IsWarningPopUpVisible && !collaborationManager.VideoFlowState.VideoDisabled;

            collaborationManager.WhiteboardingStarted += CollaborationManager_WhiteboardingStarted;
            collaborationManager.StopWhiteboarding += CollaborationManager_StopWhiteboarding;
            collaborationManager.AppEnumerationCompleted += CollaborationManager_AppEnumerationCompleted;
            collaborationManager.ContentShareStatusChanged += CollaborationManager_ContentShareStatusChanged;

            // Seeds the annotation flag so content starts hidden when annotation is already
            // running. Later changes come from the whiteboarding events.
            if (collaborationManager.CurrentDrawingMode == DrawingMode.Annotation)
            {
                isWhiteboardActive = true;
            }
        }

        /// <summary>
        /// Releases the resources held by the view model.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // The finally block marks the instance disposed even if disposing the list throws,
                // so disposal is never retried.
                try
                {
                    // Only the Dispose() path releases the list. The finalizer path touches no
                    // other managed object.
                    if (disposing)
                    {
                        if (applicationListViewModel != null)
                        {
                            applicationListViewModel.Dispose();
                            applicationListViewModel = null;
                        }
                    }
                }
                finally
                {
                    disposedValue = true;
                }
            }
        }

        /// <summary>
        /// Finalizes the ContentSharingViewModel.
        /// </summary>
        ~ContentSharingViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases the resources held by the view model.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Indicates content share has been canceled.
        /// Argument of the event is ContentShareCanceledEventArgs.
        /// </summary>
        public event EventHandler<ContentShareCanceledEventArgs> CanceledEvent;

        /// <summary>
        /// Indicates that user has requested content sharing to be changed.
        /// Argument of the event is ContentShareSelectedEventArgs.
        /// </summary>
        public event EventHandler<ContentShareSelectedEventArgs> SelectedEvent;

        /// <summary>
        /// Indicates a specific request to be taken. Preferably use this to request
        /// for a specific functionality optional for shared content.
        /// Argument of the event is ContentShareRequestEventArgs.
        /// </summary>
        public event EventHandler<ContentShareRequestEventArgs> RequestEvent;

        /// <summary>
        /// Event raise on toggle of share audio
        /// </summary>
        public event EventHandler<ShareComputerSoundEventArgs> ShareComputerSoundEvent;

        /// <summary>
        /// Event raised when share video clip requested
        /// </summary>
        public event EventHandler ShareVideoClipRequestedEvent;

        /// <summary>
        /// Gets value indicating if there is a valid
        /// logged in seldanix account present or not.
        /// </summary>
        public bool IsUserLoggedIn
        {
            get { return activeSessionManager.IsUserLoggedIn; }
        }

        /// <summary>
        /// Gets value indicating if applist is visible or not.
        /// </summary>
        public bool IsAppListVisible
        {
            // The list is hidden while an RDC session is connected, and whenever the manager
            // disallows sharing applications.
            get { return !isRdcSessionActive && collaborationManager.CanShareApplications; }
        }

        /// <summary>
        /// Gets value indicating if content is visible or not.
        /// </summary>
        public bool IsContentVisible
        {
            get { return !isWhiteboardActive; }
        }

        /// <summary>
        /// Gets value indicating if the mediator view is visible or not.
        /// Applicable only when RDC session is active.
        /// </summary>
        public bool IsViewVisible
        {
            get
            {
                if (!isRdcSessionActive)
                {
                    return true;
                }

                try
                {
                    // With RDC active, the view shows only on multi-monitor systems: one monitor
                    // hides it, two show it. If monitor counting throws, the view falls back to
                    // visible.
                    return MonitorUtilities.GetMonitorCount() > 1;
                }
                catch (Exception)
                { }

                return true;
            }
        }

        /// <summary>
        /// Gets value indicating the vertical alignment of mediator view.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                if (IsViewVisible)
                {
                    // Stretch when the app list is shown, Top when it is not. Center applies only
                    // when the view is hidden, e.g. RDC connected on a single monitor.
                    return IsAppListVisible ? VerticalAlignment.Stretch: VerticalAlignment.Top;
                }

                return VerticalAlignment.Center;
            }
        }

        /// <summary>
        /// Gets value indicating the vertical alignment of AppList view.
        /// </summary>
        public VerticalAlignment AppListVerticalAlignment
        {
            get
            {
                if (!isRdcSessionActive)
                {
                    return VerticalAlignment.Stretch;
                }

                return VerticalAlignment.Center;
            }
        }

        /// <summary>
        /// Gets content share type
        /// </summary>
        public UIContentShareType ContentShareType
        {
            // None when there is no current selection.
            get { return Selection?.ShareType ?? UIContentShareType.None; }
        }

        /// <summary>
        /// Gets value indicating whether the ESC text needs to be displayed or not 
        /// </summary>
        public bool ShowEscText
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets apps list
        /// </summary>
        public ApplicationListViewModel ApplicationList
        {
            get { return applicationListViewModel; }
            set { SetProperty(ref applicationListViewModel, value); }
        }

        /// <summary>
        /// Gets or sets current shared content selection
        /// </summary>
        public ContentShareSelectionViewModel Selection
        {
            get { return selectionViewModel; }
            set
            {
                SetProperty(ref selectionViewModel, value);
                // ContentShareType is derived from Selection, so its binding is refreshed together
                // with it.
                RaisePropertyChanged("ContentShareType");
            }
        }

        /// <summary>
        /// Gets or sets value indicating share audio popup is open or not
        /// </summary>
        public bool IsShareAudioPopupOpen 
        {
            get { return isShareAudioPopupOpen; }
            set => SetProperty(ref isShareAudioPopupOpen, value);
        }

        /// <summary>
        /// Gets or sets value indicating share video popup is open or not
        /// </summary>
        public bool IsShareVideoPopupOpen
        {
            get { return isShareVideoPopupOpen; }
            set => SetProperty(ref isShareVideoPopupOpen, value);
        }

        /// <summary>
        /// Gets or Sets Share computer sound
        /// </summary>
        public bool ShareComputerSound 
        {
            get { return shareComputerSound; }
            set
            {
                // The setting is persisted and the event raised only on a real change. Assigning
                // the same value again does neither.
                if (SetProperty(ref shareComputerSound, value))
                {
                    Settings.Default.ShareComputerSound = value;
                    ShareComputerSoundEvent?.Invoke(this, new ShareComputerSoundEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether can share audio or not.
        /// </summary>
        public bool CanShareAudio
        {
            get => сanShareAudio;
            set => SetProperty(ref сanShareAudio, value);
        }

        /// <summary>
        /// Gets or Sets SwitchToWeatherPersonMode
        /// </summary>
        public bool SwitchToWeatherPersonMode
        {
            get { return switchToWeatherPersonMode; }
            set
            {
                if (SetProperty(ref switchToWeatherPersonMode, value))
                {
                    weatherPersonModeManager.IsWeatherPersonModeEnabled = value;
                    // The popup getter depends on switchToWeatherPersonMode, so toggling the mode
                    // must refresh it.
                    RaisePropertyChanged(nameof(ShowWeatherPersonModePopUp));
                }
            }
        }

        /// <summary>
        /// Gets or Sets ShowWeatherPersonModePopUp
        /// </summary>
        public bool ShowWeatherPersonModePopUp
        {
            // The popup shows only while the mode is switched on; the stored flag alone is not
            // enough.
            get { return showWeatherPersonModePopUp && switchToWeatherPersonMode; }

            set
            {
                // Writes to the manager only when the value changed and differs from the
                // manager's. This skips writing back a value that came from
                // OnWeatherPersonModePopUpEvent.
                if (SetProperty(ref showWeatherPersonModePopUp, value) && weatherPersonModeManager.IsWarningPopUpVisible != value)
                {
                    weatherPersonModeManager.IsWarningPopUpVisible = value;
                }
            }
        }

        /// <summary>
        /// Gets or Sets CanSwitchToWeatherPersonMode
        /// </summary>
        public bool CanSwitchToWeatherPersonMode
        {
            get { return canSwitchToWeatherPersonMode; }
            set { SetProperty(ref canSwitchToWeatherPersonMode, value); }
        }

        /// <summary>
        /// Gets or sets value indicating whether a video clip can be shared.
        /// </summary>
        public bool CanShareClip
        {
            get { return canShareVideoClip; }
            set { SetProperty(ref canShareVideoClip, value); }
        }

        /// <summary>
        /// Indicates whether the content sharing is paused or not
        /// </summary>
        public bool IsSharingPaused
        {
            get { return isSharingPaused; }
            set { SetProperty(ref isSharingPaused, value); }
        }

        /// <summary>
        /// Indicates whether the content can be shared or not
        /// </summary>
        public bool IsSharingPossible
        {
            get { return isSharingPossible; }
            set { SetProperty(ref isSharingPossible, value); }
        }

        /// <summary>
        /// Gets or sets opacity
        /// </summary>
        public double Opacity
        {
            get { return opacity; }
            set { SetProperty(ref opacity, value); }
        }

        /// <summary>
        /// Gets load command
        /// </summary>
        public ICommand LoadCommand
        {
            // Created lazily and cached, so every read returns the same command.
            get { return loadCommand ?? (loadCommand = new DelegateCommand(OnExecuteLoadCommand)); }
        }

        private void OnExecuteLoadCommand()
        {
        }

        /// <summary>
        /// Gets unload command
        /// </summary>
        public ICommand UnloadCommand
        {
            get { return unloadCommand ?? (unloadCommand = new DelegateCommand(OnExecuteUnloadCommand)); }
        }

        private void OnExecuteUnloadCommand()
        {
            // Holds the same lock as SetSelection, whose list update runs on the dispatcher like
            // this command, so no selection update reaches the list while it is being torn down.
            lock (objectLocker)
            {
                // After this the list field is null, so SetSelection and the enumeration handler
                // skip it.
                DestroyApplicationListViewModel();
                // Resolved through the same null-tolerant chain as in the constructor, so the
                // handler is removed from the manager it was added to.
                IRdcManager rdcManager = collaborationManager.MediaClient?.CollaborationManager?.RdcManager;
                if (rdcManager != null)
                {
                    rdcManager.SessionUpdated -= RdcManager_SessionUpdated;
                }

                collaborationManager.WhiteboardingStarted -= CollaborationManager_WhiteboardingStarted;
                collaborationManager.StopWhiteboarding -= CollaborationManager_StopWhiteboarding;
                collaborationManager.AppEnumerationCompleted -= CollaborationManager_AppEnumerationCompleted;
                collaborationManager.ContentShareStatusChanged -= CollaborationManager_ContentShareStatusChanged;
            }
        }

        /// <summary>
        /// Gets switch screen selected command
        /// </summary>
        public ICommand ScreenSelectedCommand
        {
            get
            {
                return switchScreenSelectedCommand ?? (switchScreenSelectedCommand = new DelegateCommand(
                    OnExecuteSwitchScreenSelectedCommand));
            }
        }

        private void OnExecuteSwitchScreenSelectedCommand()
        {
            FireRequestEvent(ContentShareRequestType.PromptForDesktopSelection);
        }

        /// <summary>
        /// Gets command to open Share Audio Popup
        /// </summary>
        public ICommand OpenShareAudioPopupCommand => new DelegateCommand(() =>
        {
            OnExecuteOpenShareAudioPopup(true);
        });

        /// <summary>
        /// Gets command to close Share Audio Popup
        /// </summary>
        public ICommand CloseShareAudioPopupCommand => new DelegateCommand(() =>
        {
            OnExecuteOpenShareAudioPopup(false);
        });

        /// <summary>
        /// The audio and video popups exclude each other: opening one closes the other. Closing
        /// leaves the other unchanged.
        /// </summary>
        private void OnExecuteOpenShareAudioPopup(bool value)
        {
            IsShareAudioPopupOpen = value;

            if (value)
            {
                IsShareVideoPopupOpen = false;
            }
        }

        /// <summary>
        /// Gets command to open Share Video Popup
        /// </summary>
        public ICommand OpenShareVideoPopupCommand => new DelegateCommand(() =>
        {
            OnExecuteOpenShareVideoPopup(true);
        });

        /// <summary>
        /// Gets command to close Share Video Popup
        /// </summary>
        public ICommand CloseShareVideoPopupCommand => new DelegateCommand(() =>
        {
            OnExecuteOpenShareVideoPopup(false);
        });

        private void OnExecuteOpenShareVideoPopup(bool value)
        {
            IsShareVideoPopupOpen = value;

            if (value)
            {
                IsShareAudioPopupOpen = false;
            }
        }

        /// <summary>
        /// Gets command to share a video clip
        /// </summary>
        public ICommand ShareVideoClipCommand => new DelegateCommand(OnExecuteShareClip);

        private void OnExecuteShareClip()
        {
            // The event is raised on a thread-pool thread, so the command returns at once.
            // Handlers must marshal any UI work themselves.
            Task.Run(() =>
           {
               ShareVideoClipRequestedEvent?.Invoke(this, EventArgs.Empty);
           });
        }

        /// <summary>
        /// Sets current content sharing selection.
        /// Can be used to reflect updated share content information when content
        /// selection is made elsewhere.
        /// </summary>
        public void SetSelection(ContentShareSelection selection)
        {
            ContentShareSelection newSelection;
            lock (objectLocker)
            {
                // Keeps a private copy so later changes by the caller do not leak in. The same
                // copy goes to the selection view model and to the list.
                newSelection = selection?.DeepCopy();
                contentShareSelection = newSelection;
            }

            // Off the UI thread this waits for the dispatcher, so SetSelection returns only
            // after both view models are updated. It runs outside the lock, so the unload
            // command waiting on the lock there cannot block it.
            ExecuteOnDispatcher(() =>
            {
                // A null selection clears the displayed selection, and ContentShareType
                // becomes None.
                Selection = (newSelection != null) ? new ContentShareSelectionViewModel(newSelection) : null;
                applicationListViewModel?.SetSelection(newSelection);
            });
        }

        private void CollaborationManager_StopWhiteboarding(object sender, WhiteboardingEventArgs e)
        {
            // Only annotation affects content visibility; other drawing targets are ignored.
            if (e.Target == DrawingMode.Annotation)
            {
                isWhiteboardActive = false;
                RaisePropertyChanged(nameof(IsContentVisible));
            }
        }

        private void CollaborationManager_WhiteboardingStarted(object sender, WhiteboardingEventArgs e)
        {
            if (e.Target == DrawingMode.Annotation)
            {
                isWhiteboardActive = true;
                RaisePropertyChanged(nameof(IsContentVisible));
            }
        }

        private void CollaborationManager_ContentShareStatusChanged(object sender, ContentSharingStatusEventArgs e)
        {
            // Any status other than Paused clears the paused flag.
            IsSharingPaused = e.ContentShareStatus == UiContentShareStatus.Paused;
        }

        /// <summary>
        /// An async void handler; every exception is swallowed, so a failed load never reaches the
        /// code that raised the event.
        /// </summary>
        private async void CollaborationManager_AppEnumerationCompleted(object sender, EnumerationCompletedEventArgs e)
        {
            try
            {
                // The list is null after unload, so enumeration results arriving then are dropped.
                if (applicationListViewModel is not null)
                {
                    await applicationListViewModel.LoadAsync(e.Descriptors).ConfigureAwait(false);
                    // Reapplies the stored selection once the new descriptors are loaded.
                    applicationListViewModel.SetSelection(contentShareSelection);
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnContentShareSelectedEvent(object sender, ContentShareSelectedEventArgs args)
        {
            // A missing payload raises no event.
            if (args?.Selection == null)
            {
                return;
            }

            ContentShareSelection selection = args.Selection.DeepCopy();

            // A separate copy is passed because FireSelectedEvent writes EnableAudioSharing into
            // the object it receives.
            FireSelectedEvent(selection.DeepCopy());
        }

        private void RdcManager_SessionUpdated(object sender, RdcEventArgs e)
        {
            if (e.MessageType == MessageType.RdcManagerStateChanged)
            {
                // Messages without a "state" entry leave the RDC flag unchanged.
                e.Data.TryGetValue("state", out JToken value);
                if (value is not null)
                {
                    // The token is converted to an int and cast to the enum. Only Connected counts
                    // as active.
                    RdcSessionState state = (RdcSessionState)Convert.ToInt32(value);
                    isRdcSessionActive = (state == RdcSessionState.SessionActive);

                    // All four layout properties derive from the RDC flag, so each binding is
                    // refreshed.
                    RaisePropertyChanged(nameof(IsAppListVisible));
                    RaisePropertyChanged(nameof(IsViewVisible));
                    RaisePropertyChanged(nameof(VerticalAlignment));
                    RaisePropertyChanged(nameof(AppListVerticalAlignment));
                }
            }
        }

        private void OnWeatherPersonModeEvent(object sender, EventArgs e)
        {
            if (SwitchToWeatherPersonMode != weatherPersonModeManager.IsWeatherPersonModeEnabled)
            {
                // Assigning through the property also writes the value back to the manager and
                // refreshes the popup binding.
                SwitchToWeatherPersonMode = weatherPersonModeManager.IsWeatherPersonModeEnabled && weatherPersonModeManager.IsDalradexVideoEffectsInstalled;
            }
        }

        private void OnWeatherPersonModePopUpEvent(object sender, EventArgs e)
        {
            ShowWeatherPersonModePopUp = weatherPersonModeManager.IsWarningPopUpVisible;
        }

        private void OnWeatherPersonModeVisibleEvent(object sender, EventArgs e)
        {
            if (CanSwitchToWeatherPersonMode != weatherPersonModeManager.IsWeatherPersonModeVisible)
            {
                CanSwitchToWeatherPersonMode = weatherPersonModeManager.IsWeatherPersonModeVisible;
            }
        }

        /// <summary>
        /// Requires Application.Current. The action runs synchronously on both paths.
        /// </summary>
        private static void ExecuteOnDispatcher(Action action)
        {
            Dispatcher dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                action?.Invoke();
            }
            else
            {
                dispatcher.Invoke(() =>
                {
                    action?.Invoke();
                });
            }
        }

        private void FireCanceledEvent()
        {
            var args = new ContentShareCanceledEventArgs();
            CanceledEvent?.Invoke(this, args);
        }

        private void FireSelectedEvent(ContentShareSelection selection)
        {
            // With no subscribers nothing happens, including stamping the audio flag.
            if (SelectedEvent == null)
            {
                return;
            }

            // Stamps the current computer-sound choice onto the selection. Handlers then receive a
            // further copy, not this object.
            selection.EnableAudioSharing = ShareComputerSound;
            var args = new ContentShareSelectedEventArgs
            {
                Selection = selection.DeepCopy()
            };

            SelectedEvent(this, args);
        }

        private void FireRequestEvent(ContentShareRequestType requestType)
        {
            // With no subscribers no request is raised.
            if (RequestEvent == null)
            {
                return;
            }

            var args = new ContentShareRequestEventArgs
            {
                RequestType = requestType
            };

            RequestEvent(this, args);
        }

        private void DestroyApplicationListViewModel()
        {
            // Returns early once the list is gone, so a repeated unload changes nothing here.
            if (applicationListViewModel == null)
            {
                return;
            }

            applicationListViewModel.SelectedEvent -= OnContentShareSelectedEvent;
            // Removal with a new delegate works because delegates compare equal when target and
            // method match.
            weatherPersonModeManager.WeatherPersonModeEnableEvent -= new EventHandler(OnWeatherPersonModeEvent);
            weatherPersonModeManager.WeatherPersonModePopUpEvent -= new EventHandler(OnWeatherPersonModePopUpEvent);
            weatherPersonModeManager.WeatherPersonModeVisibleEvent -= new EventHandler(OnWeatherPersonModeVisibleEvent);

            applicationListViewModel.Dispose();
            // Nulling the field makes Dispose(bool) and the event handlers skip the list.
            applicationListViewModel = null;
        }
    }
}
