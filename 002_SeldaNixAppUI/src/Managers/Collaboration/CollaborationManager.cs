namespace SeldaNix.AppUI.Managers.Collaboration
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media;

    using Newtonsoft.Json.Linq;
    using Prism.Commands;
    using ReactNative.Bridge;

    using SeldaNix.ApplicationCore.DTOs;
    using SeldaNix.ApplicationCore.Interfaces;
    using SeldaNix.ApplicationCore.Utilities;
    using SeldaNix.AppUI.DTOs.Collaboration;
    using SeldaNix.AppUI.DTOs.ContentSharing;
    using SeldaNix.AppUI.Events.Collaboration;
    using SeldaNix.AppUI.Events.ContentSharing;
    using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
    using SeldaNix.AppUI.Managers.ContentSharing;
    using SeldaNix.AppUI.Shell.Interfaces;
    using SeldaNix.AppUI.Utilities;
    using SeldaNix.AppUI.Views;
    using SeldaNix.AudioDriver;
    using SeldaNix.Common.Utilities;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.Whiteboarding;

    using LazyLogger = SeldaNix.Logging.LazyLogger<CollaborationManager>;
    #endregion

    /// <summary>
    /// The collaboration UI's manager: the content sharing manager (media client, application list,
    /// presentation requests) with what the collaboration module and views add: the fuller content
    /// share selector, the remote desktop controller view, whiteboarding, computer sound and video
    /// clip sharing, pause state, the weather person mode and the notification info bar.
    /// </summary>
    public class CollaborationManager : ContentSharingManager, IDisposable
    {
        #region Private Fields
        private readonly ILogger logger = new LazyLogger();
        private readonly IApplicationManager applicationManager;
        private readonly IActiveSessionManager activeSessionManager;
        private readonly IShellWindowManager shellWindowManager;
        private readonly object objectLocker = new object();

        /// <summary>
        /// Set only while the selector shows; ShowScreenSelectorOverlayWindowsAsync clears it.
        /// </summary>
        private ContentShareOverlayWindowManager overlayWindowManager;
        private RdcControllerViewManager rdcControllerViewManager;
        private InformationBarManager informationBarManager;

        /// <summary>
        /// The last enumeration's applications; null until one completes.
        /// </summary>
        private Dictionary<int, ApplicationDescriptor> appDescriptors;
        private bool isEnumerationSubscribed;
        private bool isPlaybackEnabled;
        private bool canPauseSharing;
        private UiContentShareStatus contentShareStatus;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CollaborationManager"/> class.
        /// </summary>
        /// <param name="reactContext">React context whose media module hands out the media client.</param>
        /// <param name="applicationManager">Application manager object.</param>
        /// <param name="activeSessionManager">The signed-in user and meeting, for the selector.</param>
        /// <param name="shellWindowManager">The shell window that shows the remote desktop controller view.</param>
        /// <param name="weatherPersonModeManager">The weather person mode state; the package may have none.</param>
        public CollaborationManager(
            ReactContext reactContext,
            IApplicationManager applicationManager,
            IActiveSessionManager activeSessionManager,
            IShellWindowManager shellWindowManager,
            IWeatherPersonModeManager weatherPersonModeManager)
            : base(reactContext, applicationManager)
        {
            this.applicationManager = applicationManager;
            this.activeSessionManager = activeSessionManager;
            this.shellWindowManager = shellWindowManager;
            this.WeatherPersonModeManager = weatherPersonModeManager;
        }
        #endregion

        #region Events
        /// <summary>
        /// The sharing info (what is shared) changed.
        /// </summary>
        public event EventHandler<ContentShareSelectedEventArgs> SharingInfoChanged;

        /// <summary>
        /// Whether the computer's sound can be shared changed.
        /// </summary>
        public event EventHandler<ShareComputerSoundEventArgs> CanShareAudioEvent;

        /// <summary>
        /// The user chose (or stopped choosing) to share the computer's sound.
        /// </summary>
        public event EventHandler<ShareComputerSoundEventArgs> ShareComputerSoundChanged;

        /// <summary>
        /// The audio driver installation the computer's sound needs was cancelled (false) or done (true).
        /// </summary>
        public event EventHandler<ShareComputerSoundEventArgs> AudioDriverInstallationCompleted;

        /// <summary>
        /// The user asked to share a video clip.
        /// </summary>
        public event EventHandler ShareVideoClipRequested;

        public event EventHandler<ContentSharingStatusEventArgs> ContentShareStatusChanged;

        public event EventHandler<EnumerationCompletedEventArgs> AppEnumerationCompleted;

        public event EventHandler<WhiteboardingEventArgs> WhiteboardingStarted;

        public event EventHandler<WhiteboardingEventArgs> StopWhiteboarding;

        /// <summary>
        /// The user asked, from the info bar, to stop the content share.
        /// </summary>
        public event EventHandler StopContentShare;

        public event EventHandler PauseScreenShare;

        public event EventHandler ResumeScreenShare;

        public event EventHandler<MeetingControlsEventArgs> MeetingControlsEvent;

        public event EventHandler<ViewportEventArgs> SmartSizingEvent;

        public event EventHandler StopDesktopControlEvent;

        public event EventHandler RDCControllerViewUnloaded;
        #endregion

        #region Public Properties
        public IWeatherPersonModeManager WeatherPersonModeManager { get; }

        public AudioDriverManager AudioDriverManager { get; } = new AudioDriverManager();

        public ScreensInfoSource ScreensInfoSource { get; } = new ScreensInfoSource();

        public VideoFlowState VideoFlowState { get; } = new VideoFlowState();

        /// <summary>
        /// Gets the applications of the last enumeration, else the content sharing manager's list.
        /// </summary>
        public IEnumerable<ApplicationDescriptor> AppDescriptors
        {
            get
            {
                lock (this.objectLocker)
                {
                    return this.appDescriptors?.Values.ToList() ?? (IEnumerable<ApplicationDescriptor>)this.ApplicationList;
                }
            }
        }

        public bool CanShareApplications { get; set; } = true;

        public bool CanShareAudio { get; private set; }

        public bool CanShareVideoClip { get; private set; }

        /// <summary>
        /// Gets what the running whiteboard session draws on; null when none runs.
        /// </summary>
        public DrawingMode? CurrentDrawingMode { get; private set; }
        #endregion

        #region Start / Stop
        /// <summary>
        /// Stops the content sharing manager and closes what this manager shows.
        /// </summary>
        public new void Stop()
        {
            this.StopEnumeration();
            this.CloseScreenSelectorOverlayWindows();
            this.CloseRemoteDesktopControllerViewAsync();
            this.informationBarManager?.Dispose();
            this.informationBarManager = null;
            base.Stop();
        }

        /// <summary>
        /// Stops this manager (the content sharing manager's Dispose stops only its own part), then
        /// disposes the content sharing manager.
        /// </summary>
        public new void Dispose()
        {
            this.Stop();
            base.Dispose();
        }
        #endregion

        #region Content share selector
        /// <summary>
        /// Shows the content share selector on every screen and waits for the user's choice.
        /// </summary>
        /// <param name="settings">Selector settings: the app list, the video clip choice, the timeout.</param>
        /// <returns>The result, with the selection when one was made.</returns>
        public async Task<Tuple<ContentShareSelectionResult, ContentShareSelection>> ShowScreenSelectorOverlayWindowsAsync(ShowContentShareSelectorSettings settings)
        {
            settings = settings ?? new ShowContentShareSelectorSettings();
            this.CanShareVideoClip = settings.CanShareVideoClip;
            var timeout = settings.Timeout > 0 ? TimeSpan.FromMilliseconds(settings.Timeout) : Timeout.InfiniteTimeSpan;
            var result = ContentShareSelectionResult.None;
            var manager = new ContentShareOverlayWindowManager(
                this.applicationManager, this.activeSessionManager, settings.ShowAppList, this.Selection,
                this.CanShareAudio, this.CanShareVideoClip, this.AppDescriptors, this.ScreensInfoSource,
                this.VideoFlowState, this.WeatherPersonModeManager);
            try
            {
                this.overlayWindowManager = manager;
                manager.ShareComputerSoundEvent += this.OnOverlayShareComputerSoundEvent;
                manager.ShareVideoClipRequestedEvent += this.OnOverlayShareVideoClipRequestedEvent;

                var selection = await manager.ShowAsync(timeout).ConfigureAwait(false);
                this.Selection = selection?.DeepCopy();
                return Tuple.Create(manager.Result, selection);
            }
            catch (TaskCanceledException)
            {
                // A cancelled show reports the selector's own result, with no selection.
                result = manager.Result;
            }
            catch (Exception ex)
            {
                this.logger.Error($"Content share selector failed - {ex}");
                result = ContentShareSelectionResult.Exception;
            }
            finally
            {
                manager.ShareComputerSoundEvent -= this.OnOverlayShareComputerSoundEvent;
                manager.ShareVideoClipRequestedEvent -= this.OnOverlayShareVideoClipRequestedEvent;
                manager.Dispose();
                this.overlayWindowManager = null;
            }

            return Tuple.Create<ContentShareSelectionResult, ContentShareSelection>(result, null);
        }

        /// <summary>
        /// Closes the content share selector, this manager's and the content sharing manager's.
        /// </summary>
        public new void CloseScreenSelectorOverlayWindows()
        {
            this.overlayWindowManager?.Close();
            base.CloseScreenSelectorOverlayWindows();
        }

        /// <summary>
        /// Starts sharing the selection; with <paramref name="withAudio"/> the computer's sound is
        /// shared too when the selection asks for it and it can be shared.
        /// </summary>
        public async Task<Tuple<ContentShareSelectionResult, ContentShareSelection>> StartPresentationRequest(ContentShareSelection selection, bool withAudio)
        {
            var result = await this.StartPresentationRequest(selection).ConfigureAwait(false);
            if (withAudio && result.Item1 == ContentShareSelectionResult.Selected && selection.EnableAudioSharing && this.CanShareAudio)
            {
                await this.MediaClient.StartAudioContentShareAsync(
                    new AudioContentShareSettings { EnableLocalAudioPlayback = this.isPlaybackEnabled }).ConfigureAwait(false);
            }

            return result;
        }

        /// <summary>
        /// Asks the user for a screen and shares it.
        /// </summary>
        public Task<Tuple<ContentShareSelectionResult, ContentShareSelection>> StartSelectScreenInteractionRequest(bool showAppList)
        {
            return this.StartSelectScreenInteractionRequest(showAppList, Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Gets what can be shared: every screen, every application and every window of the last
        /// enumeration, as selections (JSON objects).
        /// </summary>
        public async Task<JArray> GetScreenSelectionChoicesAsync()
        {
            await this.ForceAppEnumeration().ConfigureAwait(false);

            var choices = new JArray();
            foreach (var screen in this.ScreensInfoSource.GetScreensInfoList())
            {
                choices.Add(JObject.FromObject(new ContentShareSelection
                {
                    ShareType = UIContentShareType.Desktop,
                    DeviceName = screen.MonitorInfo.DeviceName,
                    MonitorNumber = screen.MonitorNumber
                }));
            }

            foreach (var app in this.AppDescriptors)
            {
                choices.Add(JObject.FromObject(new ContentShareSelection
                {
                    ShareType = UIContentShareType.Application,
                    ApplicationId = app.Id,
                    ApplicationName = app.ImageName,
                    DeviceName = app.DeviceName,
                    MonitorNumber = this.ScreensInfoSource.GetScreenNumber(app.DeviceName)
                }));

                foreach (var window in app.Windows)
                {
                    choices.Add(JObject.FromObject(new ContentShareSelection
                    {
                        ShareType = UIContentShareType.Window,
                        ApplicationId = app.Id,
                        ApplicationName = app.ImageName,
                        WindowHandle = window.Handle,
                        WindowTitle = window.Title,
                        DeviceName = window.DeviceName,
                        MonitorNumber = this.ScreensInfoSource.GetScreenNumber(window.DeviceName)
                    }));
                }
            }

            return choices;
        }

        /// <summary>
        /// Keeps the new selection and tells the info bar what is shared now.
        /// </summary>
        public void OnSharingInfoChanged(ContentShareSelection selection)
        {
            this.Selection = selection?.DeepCopy();
            this.SharingInfoChanged?.Invoke(this, new ContentShareSelectedEventArgs { Selection = selection?.DeepCopy() });
        }

        private void OnOverlayShareComputerSoundEvent(object sender, ShareComputerSoundEventArgs e)
        {
            if (e.ShareComputerSound)
            {
                this.OnShareComputerSoundSelected();
            }
            else
            {
                this.OnShareComputerSoundUnselected();
            }
        }

        private void OnOverlayShareVideoClipRequestedEvent(object sender, EventArgs e)
        {
            this.OnShareVideoClipRequestedSelected();
        }
        #endregion

        #region Application enumeration
        /// <summary>
        /// Enumerates the applications now and again each time the application is activated.
        /// </summary>
        public void StartAppEnumeration()
        {
            lock (this.objectLocker)
            {
                if (!this.isEnumerationSubscribed)
                {
                    this.applicationManager.Activated += this.OnApplicationActivated;
                    this.isEnumerationSubscribed = true;
                }
            }

            _ = this.ForceAppEnumeration();
        }

        /// <summary>
        /// Stops enumerating on activation.
        /// </summary>
        public void StopEnumeration()
        {
            lock (this.objectLocker)
            {
                if (this.isEnumerationSubscribed)
                {
                    this.applicationManager.Activated -= this.OnApplicationActivated;
                    this.isEnumerationSubscribed = false;
                }
            }
        }

        /// <summary>
        /// Enumerates the applications now; a failed enumeration keeps the last list.
        /// </summary>
        public async Task ForceAppEnumeration()
        {
            try
            {
                var applications = await AppEnumerator.GetApplications(this.logger).ConfigureAwait(false);
                if (applications == null)
                {
                    return;
                }

                lock (this.objectLocker)
                {
                    this.appDescriptors = applications;
                }

                this.AppEnumerationCompleted?.Invoke(this, new EnumerationCompletedEventArgs(applications));
            }
            catch (Exception ex)
            {
                this.logger.Error($"Application enumeration failed - {ex.Message}");
            }
        }

        private void OnApplicationActivated(object sender, EventArgs e)
        {
            _ = this.ForceAppEnumeration();
        }
        #endregion

        #region Whiteboard
        /// <summary>
        /// Starts a whiteboard (or annotation) session and gives the content to share: the
        /// whiteboard. With <paramref name="startSharing"/> it is shared here; else the caller shares it.
        /// </summary>
        public async Task<ContentShareSelection> StartWhiteboard(StartWhiteboardSettings settings, bool startSharing)
        {
            settings = settings ?? new StartWhiteboardSettings();
            var selection = new ContentShareSelection { ShareType = UIContentShareType.Whiteboard };
            if (startSharing)
            {
                var result = await this.StartPresentationRequest(selection).ConfigureAwait(false);
                if (result.Item1 != ContentShareSelectionResult.Selected)
                {
                    throw new InvalidOperationException("Failed to share the whiteboard");
                }
            }

            this.CurrentDrawingMode = settings.Target;
            this.Selection = selection.DeepCopy();
            this.WhiteboardingStarted?.Invoke(this, new WhiteboardingEventArgs { Target = settings.Target, Source = settings.Source });
            return selection;
        }

        /// <summary>
        /// Stops the running whiteboard session, if any, and the share with it.
        /// </summary>
        public void StopWhiteboard()
        {
            var mode = this.CurrentDrawingMode;
            if (mode == null)
            {
                return;
            }

            this.CurrentDrawingMode = null;
            this.StopWhiteboarding?.Invoke(this, new WhiteboardingEventArgs { Target = mode.Value, StopSharing = true });
        }
        #endregion

        #region Audio, video clip, pause and video state
        public void UpdateCanShareAudio(bool canShareAudio)
        {
            this.CanShareAudio = canShareAudio;
            this.CanShareAudioEvent?.Invoke(this, new ShareComputerSoundEventArgs(canShareAudio));
        }

        /// <summary>
        /// Whether an audio share started here plays the captured sound locally too.
        /// </summary>
        public void UpdateIsPlaybackEnabled(bool enablePlayback)
        {
            this.isPlaybackEnabled = enablePlayback;
        }

        public void OnShareComputerSoundSelected()
        {
            this.ShareComputerSoundChanged?.Invoke(this, new ShareComputerSoundEventArgs(true));
        }

        public void OnShareComputerSoundUnselected()
        {
            this.ShareComputerSoundChanged?.Invoke(this, new ShareComputerSoundEventArgs(false));
        }

        public void OnAudioInstallationCanceled()
        {
            this.AudioDriverInstallationCompleted?.Invoke(this, new ShareComputerSoundEventArgs(false));
        }

        public void OnAudioInstallationInstallNow()
        {
            this.AudioDriverInstallationCompleted?.Invoke(this, new ShareComputerSoundEventArgs(true));
        }

        public void OnShareVideoClipRequestedSelected()
        {
            this.ShareVideoClipRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the user to install (or update) the audio driver that shares the computer's sound,
        /// and installs it when asked to.
        /// </summary>
        /// <param name="getOwner">Gives the window that owns the dialogs.</param>
        public async Task<AudioDriverManager.InstallationResult> InstallAudioDriverInternal(Func<Window> getOwner)
        {
            var installed = await AudioDriverManager.IsInstalledAsync().ConfigureAwait(true);
            var dialog = new AudioShareDriverDialogWindow(!installed) { Owner = getOwner?.Invoke() };
            dialog.ShowDialog();
            if (dialog.DialogResult != DialogResult.InstallNow)
            {
                return AudioDriverManager.InstallationResult.CANCEL;
            }

            var progress = new InstallingAudioDriverWindow { Owner = getOwner?.Invoke() };
            progress.Show();
            try
            {
                return await this.AudioDriverManager.InstallAsync().ConfigureAwait(true);
            }
            finally
            {
                progress.IsDriverInstallFinished = true;
                progress.Close();
            }
        }

        public void UpdateCanPauseSharing(bool canPauseSharing)
        {
            this.canPauseSharing = canPauseSharing;
            this.UpdateInfoBarActions();
        }

        public void ApplySharingPausedUiUpdate()
        {
            this.SetContentShareStatus(UiContentShareStatus.Paused);
        }

        public void ApplySharingResumedUiUpdate()
        {
            this.SetContentShareStatus(UiContentShareStatus.Active);
        }

        public void UpdateVideoSettings(VideoFlowStateDto videoFlowState)
        {
            if (videoFlowState == null)
            {
                return;
            }

            this.VideoFlowState.VideoMuted = videoFlowState.VideoMuted;
            this.VideoFlowState.VideoDisabled = videoFlowState.VideoDisabled;
        }

        public void UpdateWeatherPersonModeReceivingState(bool weatherPersonShareReceived)
        {
            this.WeatherPersonModeManager.IsWeatherPersonModeReceivingEnabled = weatherPersonShareReceived;
        }

        private void SetContentShareStatus(UiContentShareStatus status)
        {
            this.contentShareStatus = status;
            this.ContentShareStatusChanged?.Invoke(this, new ContentSharingStatusEventArgs(status));
            this.UpdateInfoBarActions();
        }
        #endregion

        #region Notification info bar
        /// <summary>
        /// Shows the info bar of a content share presented in weather person mode on the primary
        /// screen: who shares, stop sharing and, when sharing can pause, pause or resume.
        /// </summary>
        /// <returns>Whether the info bar is shown.</returns>
        public Task<bool> ShowNotificationAsync(NotificationWindowSettings settings)
        {
            var monitor = MonitorUtilities.GetPrimaryMonitor();
            if (monitor == null)
            {
                return Task.FromResult(false);
            }

            this.informationBarManager = this.informationBarManager ?? new InformationBarManager();
            var left = new ToolBarElementSettings
            {
                Name = "SharingInfo",
                Text = string.Format(Properties.Resources.ContentShare_InfoBar_SharingApplication, settings.DisplayName)
            };
            var right = new ToolBarElementSettings
            {
                Name = "StopSharing",
                Text = Properties.Resources.ContentShare_InfoBar_StopSharing,
                Command = new DelegateCommand(() => this.StopContentShare?.Invoke(this, EventArgs.Empty))
            };

            return Task.FromResult(this.informationBarManager.ShowInfoBar(monitor.DeviceName, true, left, right, this.GetInfoBarActions()));
        }

        private ToolBarElementSettings[] GetInfoBarActions()
        {
            if (!this.canPauseSharing)
            {
                return new ToolBarElementSettings[0];
            }

            var paused = this.contentShareStatus == UiContentShareStatus.Paused;
            return new[]
            {
                new ToolBarElementSettings
                {
                    Name = InfoBarActionName.PauseScreenShare.ToString(),
                    Text = paused ? Properties.Resources.ContentShare_InfoBar_ResumeSharing : Properties.Resources.ContentShare_InfoBar_PauseSharing,
                    Command = new DelegateCommand(() => (paused ? this.ResumeScreenShare : this.PauseScreenShare)?.Invoke(this, EventArgs.Empty))
                }
            };
        }

        private void UpdateInfoBarActions()
        {
            var infoBar = this.informationBarManager;
            if (infoBar == null || !infoBar.IsActive)
            {
                return;
            }

            infoBar.UpdateActions(this.GetInfoBarActions());
            infoBar.UpdateBorderColor(this.contentShareStatus == UiContentShareStatus.Paused ? Brushes.Gray : null);
        }
        #endregion

        #region Remote desktop controller view
        /// <summary>
        /// Shows the remote desktop controller view over the shell window's title.
        /// </summary>
        /// <returns>Whether the view loaded within <paramref name="timeout"/>.</returns>
        public Task<bool> ShowRemoteDesktopControllerViewAsync(ShowControllerViewSettings settings, TimeSpan timeout)
        {
            this.CloseRemoteDesktopControllerViewAsync();

            var manager = new RdcControllerViewManager(this.shellWindowManager);
            manager.MeetingControlsEvent += (s, e) => this.MeetingControlsEvent?.Invoke(this, e);
            manager.SmartSizingEvent += (s, e) => this.SmartSizingEvent?.Invoke(this, e);
            manager.StopDesktopControlEvent += (s, e) => this.StopDesktopControlEvent?.Invoke(this, e);
            manager.UnloadedEvent += (s, e) => this.RDCControllerViewUnloaded?.Invoke(this, e);
            this.rdcControllerViewManager = manager;
            return manager.LoadAsync(settings, timeout);
        }

        /// <summary>
        /// Updates the shown remote desktop controller view; the task fails when none is shown.
        /// </summary>
        public Task UpdateRemoteDesktopControllerViewAsync(UpdateControllerViewSettings settings)
        {
            var manager = this.rdcControllerViewManager;
            return Task.Run(() =>
            {
                if (manager == null)
                {
                    throw new InvalidOperationException("The remote desktop controller is not loaded.");
                }

                manager.UpdateSettings(settings);
            });
        }

        /// <summary>
        /// Closes the remote desktop controller view, if shown.
        /// </summary>
        public Task CloseRemoteDesktopControllerViewAsync()
        {
            var manager = this.rdcControllerViewManager;
            this.rdcControllerViewManager = null;
            manager?.Dispose();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Ends the remote control session this client is controlled in, if any.
        /// </summary>
        public Task StopRdcControlleeSession()
        {
            var rdcManager = this.MediaClient?.CollaborationManager?.RdcManager;
            if (rdcManager == null || rdcManager.IsController)
            {
                return Task.CompletedTask;
            }

            return rdcManager.ReleaseAsync();
        }
        #endregion
    }
}
