using System;
using System.Threading.Tasks;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.AppUI.Managers.Collaboration;
using ReactNative.Modules.Core;
using SeldaNix.AppUI.Exceptions.ContentSharing;
using System.Linq;
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.Meetings;
using SeldaNix.AppUI.Exceptions;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.Logging;
using SeldaNix.ApplicationCore.Events;

using DropToShareData = SeldaNix.ApplicationCore.Events.DropToShareData;
using ContentShareSelection = SeldaNix.AppUI.DTOs.ContentSharing.ContentShareSelection;
using SeldaNix.ReactExtensions.Events;
using SeldaNix.ReactExtensions.Abstract;
using System.Windows.Controls;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using ApplicationDescriptor = SeldaNix.ApplicationCore.DTOs.ApplicationDescriptor;
using WindowDescriptor = SeldaNix.ApplicationCore.DTOs.WindowDescriptor;

namespace SeldaNix.AppUI.Modules.Collaboration
{
    public sealed class CollaborationUIModule : ReactNativeModuleEx, SeldaNix.AppUI.Interfaces.ContentSharing.IContentSharingUIModule
    {
        private const string StartContentShareFromDropTarget = "startContentShareFromDropTarget";
        private const string DropToShareRequestState = "dropToShareRequestState";
        private readonly ILogger logger = new LazyLogger<CollaborationUIModule>();
        private readonly CollaborationManager collaborationManager;
        private InfobarEventAggregator infobarEventAggregator;
        private VssEventAggregator vssEventAgregator;
        private readonly Prism.Events.IEventAggregator eventAggregator;

        private RDCControllerViewEventAggregator rdcControllerViewEventHandler;
        private ShareComputerAudioEventAggregator shareComputerAudioEventHandler;
        private WpmEventAggregator wpmEventAggregator;
        
        public CollaborationUIModule(
            ReactContext reactContext, 
            CollaborationManager collaborationManager,
            Prism.Events.IEventAggregator eventAggregator)
            : base(reactContext)
        {
            if (collaborationManager == null)
            {
                throw new ArgumentNullException(
                    nameof(collaborationManager),
                    "Collaboration Manager argument is required!");
            }
            // The subscriptions are made before the null check on eventAggregator would matter, so
            // a null aggregator fails here with NullReferenceException, not ArgumentNullException.
            this.eventAggregator = eventAggregator;
            this.eventAggregator.GetEvent<StartSharingFromDropCommand>().Subscribe(OnStartSharingFromDropCommand);
            this.eventAggregator.GetEvent<MeetingEndedEvent>().Subscribe(OnMeetingEnded);
            this.eventAggregator.GetEvent<DropToShareStateRequest>().Subscribe(OnDropToShareStateRequest);

            this.collaborationManager = collaborationManager;

            // These aggregators hold the manager and forward its events to script; OnResume
            // builds them again after OnSuspend has disposed them.
            shareComputerAudioEventHandler = new ShareComputerAudioEventAggregator(reactContext, collaborationManager);
            infobarEventAggregator = new InfobarEventAggregator(Context, this.collaborationManager);
            vssEventAgregator = new VssEventAggregator(Context, this.collaborationManager);

            wpmEventAggregator = new WpmEventAggregator(Context, this.collaborationManager);            
        }

        #region Component Name

        /// <summary>
        /// The name of this module, used by React Native JavaScript to import it.
        /// </summary>
        public override string Name
        {
            get
            {
                return "ContentSharingUINativeComponent";
            }
        }

        #endregion

        #region Public API

        /// <summary>
        /// Called when React Native resumes (in handler for activity OnResume or the application receives the focus again).
        /// </summary>
        public override void OnResume()
        {
            logger.Trace("Resuming module...");

            // A failed start throws instead of returning, so the module does not resume with a
            // manager that is not running.
            if (!collaborationManager.Start())
            {
                throw new ContentSharingException("Failed to start content sharing manager");
            }

            // The aggregators are built again once the manager runs, replacing any still in use.
            shareComputerAudioEventHandler?.Dispose();
            shareComputerAudioEventHandler = new ShareComputerAudioEventAggregator(Context, collaborationManager);
            infobarEventAggregator?.Dispose();
            infobarEventAggregator = new InfobarEventAggregator(Context, this.collaborationManager);
            vssEventAgregator?.Dispose();
            vssEventAgregator = new VssEventAggregator(Context, this.collaborationManager);

            base.OnResume();
        }

        /// <summary>
        /// Called when React Native instance suspends (in handler for activity PAUSE or the application loses focus).
        /// This is not called when meeting is closed its only called when application lose the focus and didn't come to
        /// the focus for an extended period (optimization - we can pause everything the same way as this module is team module).
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            // The audio, infobar and VSS aggregators are disposed on suspend and rebuilt in
            // OnResume, after the manager is restarted there.
            shareComputerAudioEventHandler?.Dispose();
            infobarEventAggregator?.Dispose();
            vssEventAgregator?.Dispose();
            // The manager is stopped after the aggregators are disposed so none of them handles
            // manager events during shutdown.
            collaborationManager.Stop();

            base.OnSuspend();
        }

        /// <summary>
        /// Called when the module is terminated - this should happen when meeting window is closed or the application is closed.
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            base.DestroyModule();
        }

        #endregion

        #region Content Sharing Location API

        /// <summary>
        /// Displays Content sharing selector and asynchronously waits for a user to select sources that will be shared
        /// as a content in the meeting.
        /// </summary>
        /// <param name="jsonSettings">Show content share selector settings.</param>
        /// <param name="promise">Content share selections.</param>
        [ReactMethod]
        public async void showContentShareSelector(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // The computer-sound preference is cleared each time the selector opens, so
                // sharing audio has to be chosen again for every new selection.
                SeldaNix.AppUI.Properties.Settings.Default.ShareComputerSound = false;
                var settings = SerializationHelpers.ParseSettings<ShowContentShareSelectorSettings>(jsonSettings);
                var result = await collaborationManager
                   .ShowScreenSelectorOverlayWindowsAsync(settings)
                   .ConfigureAwait(true);

                // A null result is treated as a cancel with reason "Unknown" rather than as an
                // error, so script handles it like the user closing the selector.
                if (result == null)
                {
                    promise.Reject(
                      "canceled",
                      "Unknown");
                }
                else
                {
                    if (result.Item1 == ContentShareSelectionResult.Selected)
                    {
                        var selection = JObject.FromObject(result.Item2);
                        logger.Info($"Content share selection: {selection}");
                        // The flag is set before resolving so presenter-over-content logic already
                        // sees sharing as started when script reacts to the selection.
                        collaborationManager.WeatherPersonModeManager.IsContentSharingStarted = true;
                        promise.Resolve(selection);
                    }
                    else
                    {
                        // Any outcome other than Selected is reported as "canceled" with the enum
                        // name as the message, so script can tell the cancel kinds apart.
                        promise.Reject(
                          "canceled",
                          result.Item1.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Close currently shown overlay windows.
        /// </summary>
        [ReactMethod]
        public void closeContentShareSelector()
        {
            try
            {
                collaborationManager?.CloseScreenSelectorOverlayWindows();
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to close content share selector - {ex}");
            }
        }

        /// <summary>
        /// Displays WPM notification dialog and infobar.
        /// </summary>
        /// <param name="settings">Whiteboard settings</param>
        /// <param name="promise">Succes or failure of showing the notification</param>
        [ReactMethod]
        public async void showNotification(JObject settings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                var wpmSettingSettings = JsonConvert.DeserializeObject<NotificationWindowSettings>(settings.ToString());
                // A missing DisplayName is rejected as "failed" before the dialog is shown, so the
                // manager never gets an empty title.
                if (wpmSettingSettings?.DisplayName == null)
                {
                    promise.Reject("failed", "No parameters");
                    return;
                }
                // ConfigureAwait(false) is fine here because only the promise is touched after the
                // await.
                bool result = await collaborationManager.ShowNotificationAsync(wpmSettingSettings).ConfigureAwait(false);
                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Closing the notification dialog/window is not supported; the request is always rejected.
        /// </summary>
        /// <param name="promise">The reject handler.</param>
        [ReactMethod]
        public async void closeNotification(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // The promise is rejected on every call, so script must not wait on this to close the
            // dialog.
            promise.Reject("canceled", "Method closeNotification is not supported");
        }

        /// <summary>
        /// Displays the shared desktop for remote desktop controller,
        /// opens the overlay as well when remote control mode is on manually.
        /// </summary>
        /// <param name="jsonSettings">Controller view settings.</param>
        /// <param name="promise">Operation result</param>
        [ReactMethod]
        public async void showRemoteDesktopControllerView(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                var settings = SerializationHelpers.ParseShowControllerViewSettings(jsonSettings);
                // The controller view gets one second to appear; a false result leaves the
                // previous event handler in place.
                var result = await collaborationManager
                    .ShowRemoteDesktopControllerViewAsync(settings, TimeSpan.FromMilliseconds(1000))
                    .ConfigureAwait(false);
                if (result)
                {
                    // The old handler is disposed before the new one is made so two handlers never
                    // forward the same controller-view events.
                    rdcControllerViewEventHandler?.Dispose();
                    rdcControllerViewEventHandler = new RDCControllerViewEventAggregator(Context, collaborationManager);
                }
                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Updates the shared desktop view with new settings.
        /// </summary>
        /// <param name="jsonSettings">Controller view settings.</param>
        [ReactMethod]
        public void updateRemoteDesktopControllerView(JObject jsonSettings)
        {
            try
            {
                var settings = SerializationHelpers.ParseUpdateControllerViewSettings(jsonSettings);
                // The returned task is not awaited, so failures inside the update are not caught
                // by this catch block.
                collaborationManager
                    .UpdateRemoteDesktopControllerViewAsync(settings);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to update the remote desktop controller view settings - {ex}");
            }
        }

        /// <summary>
        /// Closes shared desktop view and the overlay window.
        /// </summary>
        [ReactMethod]
        public void closeRemoteDesktopControllerView()
        {
            try
            {
                // The handler is cleared before closing so no controller-view events reach script
                // while the view tears down.
                rdcControllerViewEventHandler?.Dispose();
                rdcControllerViewEventHandler = null;

                collaborationManager?.CloseRemoteDesktopControllerViewAsync();
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to close remove desktop controller view - {ex}");
            }
        }

        /// <summary>
        /// Stop the remote control session on WPF process if its remote control controllee.
        /// </summary>
        /// <param name="promise">Operation result</param>
        [ReactMethod]
        public async void stopRdcControlleeSession(IPromise promise)
        {
            try
            {
                // If the manager were null the conditional access gives a null task and awaiting
                // it throws, which ends up as a rejection.
                await collaborationManager?.StopRdcControlleeSession();
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        #endregion

        #region Content sharing API
        /// <summary>
        /// Starts listening to the event of apps changed in the system.
        /// </summary>
        [ReactMethod]
        public void startAppEnumeration()
        {
            try
            {
                collaborationManager.StartAppEnumeration();
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to start app enumeration - {ex}");
            }
        }

        /// <summary>
        /// Stops listening to the event of apps changed in the system.
        /// </summary>
        [ReactMethod]
        public void unsubscribeAppEnumeration()
        {
            try
            {
                collaborationManager.StopEnumeration();
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to stop app enumeration - {ex}");
            }
        }
        #endregion

        #region Whiteboard API

        /// <summary>
        /// Starts the whiteboarding session.
        /// </summary>
        /// <param name="jsonSettings">Whiteboard settings</param>
        /// <param name="promise">Succes or failure of the operation and the content to be shared.</param>
        [ReactMethod]
        public async void startWhiteboardSession(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                var settings = SerializationHelpers.ParseSettings<StartWhiteboardSettings>(jsonSettings);
                // The audio permission is applied before starting so the whiteboard starts with
                // the current audio rule.
                collaborationManager.UpdateCanShareAudio(settings.CanShareAudio);
                var result = await collaborationManager.StartWhiteboard(settings, false).ConfigureAwait(false);
                promise.Resolve(JObject.FromObject(result));
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Called when user wants to stop whiteboarding - if whiteboarding is active, it will be stopped.
        /// </summary>
        [ReactMethod]
        public void stopWhiteboardSession()
        {
            try
            {
                collaborationManager.StopWhiteboard();
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to stop whiteboard session - {ex}");
            }
        }
        #endregion

        #region Audio sharing API


        /// <summary>
        /// Asynchronously gets choices for screen sharing (all available windows,
        /// all available displays with primary device and application).
        /// </summary>
        /// <param name="promise">Content share selections.</param>
        [ReactMethod]
        public async void getScreenSelectionChoices(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                var contentShareSelections = await collaborationManager.GetScreenSelectionChoicesAsync().ConfigureAwait(false);
                promise.Resolve(contentShareSelections);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Updates whether the sharer can share audio
        /// </summary>
        /// <param name="canShareAudio">Whether the sharer can share audio</param>
        /// <param name="promise">Whether the operation has succeeded</param>
        [ReactMethod]
        public async void updateCanShareAudio(bool canShareAudio, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // The manager call runs on a pool thread to keep the script bridge thread free;
                // the promise resolves only after it returns.
                await Task.Run(() =>
                {
                    collaborationManager.UpdateCanShareAudio(canShareAudio);
                });

                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Starts audio sharing in the meeting.
        /// </summary>
        /// <param name="enablePlayback">If true, start enabled local playback of the captured audio content</param>
        /// <param name="promise">The reject or resolve handler.</param>
        [ReactMethod]
        public async void startAudioShare(bool enablePlayback, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                await collaborationManager.MediaClient.StartAudioContentShareAsync(
                    new AudioContentShareSettings { EnableLocalAudioPlayback = enablePlayback });

                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Enables or Disables playback of share audio in the meeting
        /// </summary>
        /// <param name="enablePlayback">To Enable or Disable the playback</param>
        /// <param name="promise">The reject or resolve handler</param>
        [ReactMethod]
        public async void updateIsPlaybackEnabled(bool enablePlayback, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                await Task.Run(() =>
                {
                    collaborationManager.UpdateIsPlaybackEnabled(enablePlayback);
                });

                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Stops audio sharing in the meeting.
        /// </summary>
        /// <param name="promise">The reject or resolve handler.</param>
        [ReactMethod]
        public async void stopAudioShare(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                await collaborationManager.MediaClient.StopAudioContentShareAsync();

                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }
        #endregion

        #region Pause Screensharing API

        /// <summary>
        /// Pause the screen share ui and change the ui state to se on pause.
        /// </summary>
        [ReactMethod]
        public void pauseScreenShareUiUpdate()
        {
            try
            {
                collaborationManager.ApplySharingPausedUiUpdate();
            }
            catch(Exception ex)
            {
                logger.Error($"Failed to pause screen share UI update - {ex}");
            }
        }

        /// <summary>
        /// Resume the ui display and change the ui state to se sharing default.
        /// </summary>
        [ReactMethod]
        public void resumeScreenShareUiUpdate()
        {
            try
            {
                collaborationManager.ApplySharingResumedUiUpdate();
            }
            catch(Exception ex)
            {
                logger.Error($"Failed to resume screen share UI update - {ex}");
            }
        }

        /// <summary>
        /// Update can pause sharing based on the recived value from MTC-RN layer.
        /// </summary>
        /// <param name="canPauseSharing"> bool value from RN layer</param>
        /// <param name="promise">The reject or resolve handler</param>
        [ReactMethod]
        public async void updateCanPauseSharing(bool canPauseSharing, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }
            try
            {
                await Task.Run(() =>
                {
                    collaborationManager.UpdateCanPauseSharing(canPauseSharing);
                });
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Update video state based on state recived from MTC-RN layer.
        /// </summary>
        /// <param name="jsonSettings">Vide features state</param>
        /// <param name="promise">The reject or resolve handler</param>
        [ReactMethod]
        public async void updateVideoState(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }
            try
            {
                VideoFlowStateDto videoFlowState = SerializationHelpers.ParseSettings<VideoFlowStateDto>(jsonSettings);
                await Task.Run(() =>
                {
                    collaborationManager.UpdateVideoSettings(videoFlowState);
                });
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Update the content sharing state as it is used by WeatherPersonMode.
        /// WeatherPersonMode UI state is determined based on content sharing state.
        /// </summary>
        /// <param name="jsonSettings">Containing SeldaNixPresentationState to be updated</param>
        /// <param name="promise">The reject or resolve handler</param>
        [ReactMethod]
        public async void updateContentSharingState(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }
            try
            {
                ContentSharingState contentSharingState = SerializationHelpers.ParseSettings<ContentSharingState>(jsonSettings);
                IWeatherPersonModeManager weatherPersonModeManager = collaborationManager.WeatherPersonModeManager;
                // Started and Updated are handled alike, and reflection starts only once while the
                // mode is on and not already reflecting.
                if (contentSharingState.SeldaNixPresentationEventType == SeldaNixPresentationEventType.SeldanixPresentationStarted
                    || contentSharingState.SeldaNixPresentationEventType == SeldaNixPresentationEventType.SeldanixPresentationUpdated)
                {
                    if (collaborationManager.WeatherPersonModeManager.IsWeatherPersonModeEnabled &&
                        !collaborationManager.WeatherPersonModeManager.IsContentShareReflectionStarted)
                    {
                        weatherPersonModeManager.IsContentSharingStarted = true;
                        await Task.Run(() => collaborationManager.WeatherPersonModeManager.StartContentShareReflectionAsync());

                        // The flag is set only after the start finishes, so a failure leaves it
                        // false and a later update can try again.
                        weatherPersonModeManager.IsContentShareReflectionStarted = true;
                    }
                }
                if (contentSharingState.SeldaNixPresentationEventType == SeldaNixPresentationEventType.SeldanixPresentationStopped)
                {
                    // Sharing is marked stopped even when no reflection was running, so the
                    // presenter-over-content UI always sees the stop.
                    weatherPersonModeManager.IsContentSharingStarted = false;
                    if (weatherPersonModeManager.IsContentShareReflectionStarted)
                    {
                        await Task.Run(() => collaborationManager.WeatherPersonModeManager.StopContentShareReflectionAsync());

                        weatherPersonModeManager.IsContentShareReflectionStarted = false;
                    }
                }
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Update the video effects installation settings. Used for showing message to user to install Dalradex's Video effects driver.
        /// </summary>
        /// <param name="jsonSettings">DalradexVideoEffectsInstallationSettings containing settings for Dalradex Video Effects Installation</param>
        /// <param name="promise">The reject or resolve handler</param>
        [ReactMethod]
        public void getVideoEffectsInstallationSettings(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }
            try
            {
                // The parsed settings replace the stored ones whole; nothing is read back, despite
                // the method's name.
                collaborationManager.WeatherPersonModeManager.DalradexVideoEffectsInstallationSettings = SerializationHelpers.ParseSettings<DalradexVideoEffectsInstallationSettings>(jsonSettings);
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        /// <summary>
        /// Update the Weather Person Mode Receiver State to let host indicate about any change.
        /// </summary>
        /// <param name="jsonSettings">WeatherPersonModeReceiverState containing settings for Weather Person Mode Receiver State</param>
        /// <param name="promise">The reject or resolve handler</param>
        [ReactMethod]
        public async void updateWeatherPersonModeReceiverState(JObject jsonSettings, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }
            try
            {
                WeatherPersonModeReceiverState weatherPersonModeReceiverState = SerializationHelpers.ParseSettings<WeatherPersonModeReceiverState>(jsonSettings);
                await Task.Run(() =>
                {
                    // Only the WeatherPersonShareReceived field of the parsed state is passed on.
                    collaborationManager
                        .UpdateWeatherPersonModeReceivingState(weatherPersonModeReceiverState.WeatherPersonShareReceived);
                });
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                promise.Reject("error", ex);
            }
        }

        #endregion

        /// <summary>
        /// Prism delivers the drop command as fire-and-forget, so this is async void; an exception
        /// thrown after the await is not caught here and is not turned into a promise rejection.
        /// </summary>
        private async void OnStartSharingFromDropCommand(DropToShareData data)
        {
            // Enumeration is refreshed first so an app launched just before the drop is already in
            // AppDescriptors when the lookup below runs.
            await collaborationManager.ForceAppEnumeration();

            // Look for the process or process name.
            var descriptor = collaborationManager.AppDescriptors.FirstOrDefault(d => d.Id == data.ProcessId);
            // Matching by process id comes first; the image name is used only when no descriptor
            // has that id, and it matches the first descriptor with that name.
            if (descriptor == null)
            {
                descriptor = collaborationManager.AppDescriptors.FirstOrDefault(d => d.ImageName == data.ProcessName);
            }

            // If neither id nor name matches, nothing is sent to the script side, so the drop does
            // not start sharing.
            if (descriptor == null)
            {
                return;
            }

            // Find the first window (the first one is probably the good one - most likely it is the only one too).
            var window =
                descriptor.Windows.FirstOrDefault(w => w.Handle == descriptor.MainWindowHandle) ??
                descriptor.Windows.FirstOrDefault();

            // An app with no enumerated windows cannot be shared as an application, so the drop is
            // dropped silently.
            if (window == null)
            {
                return;
            }

            // Device and monitor come from the chosen window, but handle and title come from the
            // descriptor's main window; when the fallback window was picked these two can point at
            // different windows.
            var selection = new ContentShareSelection
            {
                ApplicationId = descriptor.Id,
                ApplicationName = descriptor.ImageName,
                ShareType = UIContentShareType.Application,
                DeviceName = window.DeviceName,
                MonitorNumber = collaborationManager.ScreensInfoSource.GetScreenNumber(window.DeviceName),
                WindowHandle = descriptor.MainWindowHandle,
                WindowTitle = descriptor.MainWindowTitle,
                Icon = descriptor.ApplicationIcon
            };

            // The selection goes back to script, which decides whether to start sharing; this
            // module does not start the share itself.
            new ReactEvent(StartContentShareFromDropTarget)
                .Dispatch(Context, JObject.FromObject(selection));
        }

        private void OnDropToShareStateRequest()
        {
            // An empty object is sent because the event carries no payload; the script side is
            // expected to answer with its drop-to-share state.
            new ReactEvent(DropToShareRequestState)
              .Dispatch(Context, JObject.FromObject(new object()));
        }

        private void OnMeetingEnded()
        {
            // Presenter-over-content mode is switched off on every meeting end, so a new meeting
            // starts without it until the script side enables it again.
            collaborationManager.WeatherPersonModeManager.IsWeatherPersonModeEnabled = false;
        }
    }
}
