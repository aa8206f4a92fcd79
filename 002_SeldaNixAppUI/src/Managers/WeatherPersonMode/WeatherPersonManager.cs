/*
 * Holds the weather person mode state for the UI and passes its requests on to the media client,
 * which it fetches from the locator on every call. Each boolean property raises its change event
 * only when its value actually changes, so subscribers react to transitions rather than to
 * repeated assignments. Content share reflection and video composition calls go to the client.
 * Composition start and update are skipped while video is remotely muted or content sharing has
 * not started. InstallVirtualBackgroundIfRequired makes sure a video effects library is installed
 * and the client's effects manager is initialised, showing dialogs on the way, and then sets the
 * installed flag that raises the enable and installed events.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using SeldaNix.AppUI.Views;
using SeldaNix.Common.App.Config;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using SeldaNix.VideoEffects.Managers;

namespace SeldaNix.AppUI.Managers.WeatherPersonMode
{
    public class WeatherPersonManager : IWeatherPersonModeManager
    {
        /// <summary>
        /// Threshold below which a content dimension counts as zero, so that a share reporting 0 x
        /// 0 or 0 x 720 does not overwrite the last usable size.
        /// </summary>
        private const double ApproximatelyZeroDimension = 0.001;
        /// <summary>
        /// Time in milliseconds that the install success dialog stays open before it is closed.
        /// </summary>
        private const int    InstallVbTimeout           = 2000;

        private readonly ILogger           logger;
        private readonly IMediaClientLocator mediaClientLocator;
        /// <summary>
        /// Injected effects manager that checks for, downloads and locates the library; it is
        /// separate from the media client's VideoEffectsManager, which is the one initialised with
        /// the install path this manager reports.
        /// </summary>
        private readonly SeldaNix.VideoEffects.Interfaces.IVideoEffectsManager videoEffectsManager;

        private bool isWeatherPersonModeEnabled;
        private bool isWarningPopUpVisible;
        private bool isWeatherPersonModeVisible;
        private bool isContentShareReflectionStarted;
        private Size contentSize;
        private bool isDalradexVideoEffectsInstalled;
        /// <summary>
        /// Guard set for the whole run of InstallVirtualBackgroundIfRequired, so an overlapping
        /// call returns at once instead of showing a second set of dialogs.
        /// </summary>
        private bool isVerizonVideoEffectsInstallation;
        private bool isVideoRemotelyMuted;
        /// <summary>
        /// Records that this manager started a composition, so StopVideoCompositionAsync forwards a
        /// stop only once per start.
        /// </summary>
        private bool isCompositionStarted;
        private bool isWeatherPersonReceivingEnabled;

        public event EventHandler WeatherPersonModeEnableEvent;
        public event EventHandler WeatherPersonModeVisibleEvent;
        public event EventHandler WeatherPersonModePopUpEvent;
        public event EventHandler ContentShareReflectionStartedEvent;
        public event EventHandler ContentShareSizeChangedEvent;
        public event EventHandler DalradexVideoEffectsInstalledEvent;
        public event EventHandler WeatherpersonShareStartedEvent;
        public event EventHandler WeatherpersonShareStoppedEvent;
        public event EventHandler WeatherpersonSelfViewResizeEvent;
        public event EventHandler WeatherpersonSelfViewMoveEvent;
        public event EventHandler VideoRemoteMuteEvent;
        public event EventHandler WeatherPersonModeReceivingEnableEvent;

        public bool IsWeatherPersonModeEnabled
        {
            get => isWeatherPersonModeEnabled;
            set
            {
                if (isWeatherPersonModeEnabled != value)
                {
                    isWeatherPersonModeEnabled = value;
                    WeatherPersonModeEnableEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsWarningPopUpVisible
        {
            get => isWarningPopUpVisible;
            set
            {
                if (isWarningPopUpVisible != value)
                {
                    isWarningPopUpVisible = value;
                    WeatherPersonModePopUpEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsWeatherPersonModeVisible
        {
            get => isWeatherPersonModeVisible;
            set
            {
                if (isWeatherPersonModeVisible != value)
                {
                    // Hiding first clears the pop-up and enabled flags, each raising its own
                    // event, before the visibility event fires, so visibility subscribers already
                    // see both cleared.
                    if(!value)
                    {
                        IsWarningPopUpVisible = false;
                        IsWeatherPersonModeEnabled = false;
                    }
                    isWeatherPersonModeVisible = value;
                    WeatherPersonModeVisibleEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsContentSharingStarted { get; set; }

        public bool IsContentShareReflectionStarted
        {
            get => isContentShareReflectionStarted;
            set
            {
                if (isContentShareReflectionStarted != value)
                {
                    isContentShareReflectionStarted = value;
                    // The event fires only on the change to true; going back to false updates the
                    // field silently.
                    if (value)
                        ContentShareReflectionStartedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public Size ContentSize
        {
            get => contentSize;
            set
            {
                // Both dimensions must exceed the threshold: 1280 x 720 is stored and raises the
                // event, even if equal to the current size, while 1280 x 0 is dropped with no
                // event.
                if (value.Width > ApproximatelyZeroDimension && value.Height > ApproximatelyZeroDimension)
                {
                    contentSize = value;
                    ContentShareSizeChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public DalradexVideoEffectsInstallationSettings DalradexVideoEffectsInstallationSettings { get; set; }

        public bool IsDalradexVideoEffectsInstalled
        {
            get => isDalradexVideoEffectsInstalled;
            set
            {
                if (isDalradexVideoEffectsInstalled != value)
                {
                    isDalradexVideoEffectsInstalled = value;
                    // Becoming installed also notifies enable-event subscribers, although the
                    // enabled flag itself is not touched here; changing back to false raises
                    // nothing.
                    if (value)
                    {
                        WeatherPersonModeEnableEvent?.Invoke(this, EventArgs.Empty);
                        DalradexVideoEffectsInstalledEvent?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool IsVideoRemotelyMuted
        {
            get => isVideoRemotelyMuted;
            set
            {
                if (isVideoRemotelyMuted != value)
                {
                    isVideoRemotelyMuted = value;
                    VideoRemoteMuteEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsWeatherPersonModeReceivingEnabled
        {
            get => isWeatherPersonReceivingEnabled;
            set
            {
                if (isWeatherPersonReceivingEnabled != value)
                {
                    isWeatherPersonReceivingEnabled = value;
                    WeatherPersonModeReceivingEnableEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public WeatherPersonManager(IMediaClientLocator mediaClientLocator, SeldaNix.VideoEffects.Interfaces.IVideoEffectsManager videoEffectsManager)
        {
            this.mediaClientLocator = mediaClientLocator;
            // The logger is created here rather than injected, so it cannot be replaced through
            // the constructor.
            logger = new LazyLogger<WeatherPersonManager>();
            this.videoEffectsManager = videoEffectsManager;
        }

        public async Task StartContentShareReflectionAsync()
        {
            try
            {
                var mediaClient = mediaClientLocator.GetMediaClient();
                logger.Info("Starting content share reflection...");
                // ConfigureAwait(false) lets the continuation run off the caller's context, which
                // is fine because only logging can follow.
                await mediaClient.StartContentShareReflectionAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Failures, including a failing locator lookup, are logged by message only and
                // swallowed, so the returned task completes normally and callers cannot tell that
                // the request failed.
                logger.Error("Failed to start content share reflection - " + e.Message);
            }
        }

        public async Task StopContentShareReflectionAsync()
        {
            try
            {
                var mediaClient = mediaClientLocator.GetMediaClient();
                logger.Info("Stopping content share reflection...");
                await mediaClient.StopContentShareReflectionAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Error("Failed to stop content share reflection - " + e.Message);
            }
        }

        public Task StartVideoCompositionAsync(VideoCompositionMode videoCompositionMode, VideoCompositionSettings videoCompositionSettings)
        {
            // Starting is a no-op while remote mute is on or before content sharing has begun; in
            // that case isCompositionStarted stays false, so a later stop is also a no-op.
            if (IsVideoRemotelyMuted || !IsContentSharingStarted)
                return Task.CompletedTask;

            // The started event is raised and the flag set before the client call, so both happen
            // even if the returned client task later faults.
            WeatherpersonShareStartedEvent?.Invoke(this, EventArgs.Empty);

            isCompositionStarted = true;
            // The requested composition mode is not passed on; the weather person mode is always used.
            return mediaClientLocator.GetMediaClient().VideoCompositionManager.StartVideoCompositionAsync(VideoCompositionMode.WeatherPersonMode, videoCompositionSettings);
        }

        public Task StopVideoCompositionAsync()
        {
            // Only a composition started through this manager is stopped; clearing the flag before
            // handing over the client task means a second stop call never reaches the client.
            if (!isCompositionStarted)
                return Task.CompletedTask;

            WeatherpersonShareStoppedEvent?.Invoke(this, EventArgs.Empty);

            isCompositionStarted = false;
            return mediaClientLocator.GetMediaClient().VideoCompositionManager.StopVideoCompositionAsync();
        }

        public Task UpdateVideoCompositionSettingsAsync(VideoCompositionSettings videoCompositionSettings)
        {
            // Uses the same mute and sharing gate as starting, so settings changes are dropped
            // rather than queued while the gate is closed.
            if (IsVideoRemotelyMuted || !IsContentSharingStarted)
                return Task.CompletedTask;

            return mediaClientLocator.GetMediaClient().VideoCompositionManager.UpdateVideoCompositionSettingsAsync(videoCompositionSettings);
        }

        public async Task InstallVirtualBackgroundIfRequired(Func<Window> getOwner, bool isPerUserInstallation)
        {
            // An overlapping call returns immediately without waiting for the installation already
            // in progress to finish.
            if (isVerizonVideoEffectsInstallation)
                return;

            try
            {
                isVerizonVideoEffectsInstallation = true;

                var videoEffectsConfiguration = new VideoEffectsConfiguration
                {
                    BaseDataFolder = ApplicationConstants.BaseDataPath
                };

                logger.Info($"Detected installation type per User: {isPerUserInstallation}");

                var videoEffectsManagerClient = mediaClientLocator.GetMediaClient().VideoEffectsManager;

                // Per-machine installations never download: an existing library is used, and
                // otherwise the mode is disabled and an error dialog is shown. Exceptions in this
                // branch are not caught here and reach the caller after the finally block.
                if (!isPerUserInstallation)
                {
                    if (videoEffectsManager.IsInstalled(VideoEffectsLibrary.Verizon))
                    {
                        // The client is initialised only once; an already initialised client is
                        // kept as it is.
                        if (!videoEffectsManagerClient.IsInitialized)
                        {
                            await videoEffectsManagerClient.InitializeAsync(new VideoEffectsSettings
                            {
                                AutoEnabled = true,
                                Library = MediaClient.DTOs.VideoEffectLibrary.Dalradex,
                                LibraryPath = videoEffectsManager.GetInstallPath(VideoEffectsLibrary.Verizon)
                            });
                        }

                        logger.Info($"VB SDK installation per Machine isntalled: True ");
                        IsDalradexVideoEffectsInstalled = true;
                    }
                    else
                    {
                        IsWeatherPersonModeEnabled = false;
                        // The error dialog is shown modally without an owner window.
                        new VirtualBackgroundErrorDialogWindow().ShowDialog();
                    }
                }
                else
                {
                    // Declared outside the try so that the catch below can close the progress
                    // window if a failure happens after it was opened.
                    InstallingVirtualBackgroundWindow progressDialog = null;
                    try
                    {
                        if (videoEffectsManager.IsInstalled(VideoEffectsLibrary.Verizon))
                        {
                            if (!videoEffectsManagerClient.IsInitialized)
                            {
                                await videoEffectsManagerClient.InitializeAsync(new VideoEffectsSettings
                                {
                                    AutoEnabled = true,
                                    Library = MediaClient.DTOs.VideoEffectLibrary.Dalradex,
                                    LibraryPath = videoEffectsManager.GetInstallPath(VideoEffectsLibrary.Verizon)
                                });
                            }

                            IsDalradexVideoEffectsInstalled = true;
                        }
                        else
                        {
                            var dialog = new VirtualBackgroundDialogWindow();
                            // The awaits in this method keep the caller's context, which the
                            // window calls after them rely on when the method is invoked from the
                            // UI thread.
                            var ownerWindow = getOwner();
                            dialog.Owner = ownerWindow;
                            dialog.ShowDialog();
                            // Only an explicit false result cancels; a null DialogResult carries
                            // on to the download.
                            if (dialog.DialogResult == false)
                            {
                                IsWeatherPersonModeEnabled = false;
                                return;
                            }

                            progressDialog = new InstallingVirtualBackgroundWindow
                            {
                                IsDriverInstallFinished = false,
                                Owner = ownerWindow,
                                Topmost = true
                            };

                            progressDialog.Show();

                            // The Uri and Version are built from the settings object, so null
                            // settings or a malformed URL or version string throws here and is
                            // handled by the catch below, just like a failed download.
                            await videoEffectsManager.InstallAsync(VideoEffectsLibrary.Verizon,
                                                                   new Uri(DalradexVideoEffectsInstallationSettings.VerizonLibraryUrl),
                                                                   new Version(DalradexVideoEffectsInstallationSettings.VerizonLibraryVersion));

                            // Initialize Verizon video effects
                            if (videoEffectsManager.IsInstalled(VideoEffectsLibrary.Verizon))
                            {
                                await videoEffectsManagerClient.InitializeAsync(new VideoEffectsSettings
                                {
                                    AutoEnabled = true,
                                    Library = MediaClient.DTOs.VideoEffectLibrary.Dalradex,
                                    LibraryPath = videoEffectsManager.GetInstallPath(VideoEffectsLibrary.Verizon)
                                });
                                // Success needs both the library found on disk after the download
                                // and the client reporting itself initialised; either check
                                // failing throws into the catch, which shows the error dialog.
                                if (videoEffectsManagerClient.IsInitialized)
                                {
                                    progressDialog.Close();

                                    IsDalradexVideoEffectsInstalled = true;

                                    var successDialog = new InstallingVirtualBackgroundWindow
                                    {
                                        IsDriverInstallFinished = true,
                                        Owner = ownerWindow
                                    };
                                    successDialog.Show();
                                    // Keeps the success dialog visible for about two seconds while
                                    // the caller's await remains pending.
                                    await Task.Delay(InstallVbTimeout);
                                    successDialog.Close();
                                }
                                else
                                {
                                    throw new InvalidOperationException("Video effects client was not initialised.");
                                }
                            }
                            else
                            {
                                throw new InvalidOperationException("Video effects library was not detected after download.");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure in the per-user path disables the mode, logs only the
                        // message, closes the progress window if it was opened and shows a modal
                        // error dialog; nothing is rethrown.
                        IsWeatherPersonModeEnabled = false;
                        logger.Warn("Failed to install Verzizon VB SDK " + e.Message);
                        progressDialog?.Close();

                        new VirtualBackgroundErrorDialogWindow().ShowDialog();
                    }
                }
            }
            finally
            {
                // Cleared on every exit, including the early return after a cancelled dialog and
                // any exception, so a later call can try again.
                isVerizonVideoEffectsInstallation = false;
            }
        }

        /// <summary>
        /// Turns a finished drag or resize of the self view into the matching event; any other
        /// update type throws ArgumentOutOfRangeException.
        /// </summary>
        public void FinishCompositionDataUpdate(CompositionDataUpdateType type)
        {
            switch (type)
            {
                case CompositionDataUpdateType.Move:
                    WeatherpersonSelfViewMoveEvent?.Invoke(this, EventArgs.Empty);
                    break;
                case CompositionDataUpdateType.Resize:
                    WeatherpersonSelfViewResizeEvent?.Invoke(this, EventArgs.Empty);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
