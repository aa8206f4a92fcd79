/*
 * View model for the overlay shown on one monitor, offering to share that screen and optionally
 * the computer's sound, a video clip, or weather person mode. User choices leave through events:
 * SelectedEvent carries a desktop or application selection, CanceledEvent closes the overlay, and
 * ShareComputerSoundEvent and ShareVideoClipRequestedEvent report the extra options. Weather
 * person state is mirrored both ways with IWeatherPersonModeManager: the manager's events update
 * the bindable flags, and setting a flag writes back. Equality checks and SetProperty stop the
 * updates from echoing. When descriptors are supplied, a child ApplicationListViewModel is created
 * and its selections are forwarded as this overlay's selection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using SeldaNix.AppUI.Utilities;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Windows.Common.Utilities;
using SeldaNix.Common.Utilities;

using Prism.Commands;
using Prism.Mvvm;

namespace SeldaNix.AppUI.ViewModels.Collaboration
{
    /// <summary>
    /// View model for the content share overlay
    /// </summary>
    public class ContentShareOverlayViewModel : BindableBase, IDisposable
    {
        #region Private Methods
        /// <summary>
        /// Called to dispose - usually from Dispose or Finalize
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Runs the cleanup at most once; disposedValue is set in the finally block, so later
            // calls do nothing even if unsubscribing throws. From the finalizer, where disposing
            // is false, nothing else is touched.
            if (this.disposedValue == false)
            {
                try
                {
                    if (disposing == true)
                    {
                        this.weatherPersonModeManager.WeatherPersonModeEnableEvent -= OnWeatherPersonModeEvent;
                        this.weatherPersonModeManager.WeatherPersonModePopUpEvent -= OnWeatherPersonModePopUpEvent;
                        this.weatherPersonModeManager.WeatherPersonModeVisibleEvent -= OnWeatherPersonModeVisibleEvent;
                        if (this.applicationListViewModel != null)
                        {
                            // After this, ApplicationList returns null.
                            this.applicationListViewModel.Dispose();
                            this.applicationListViewModel = null;
                        }
                    }
                }
                finally
                {
                    this.disposedValue = true;
                }
            }
        }
        #endregion

        #region Public - Constructor - Always public in best case scenario :-)
        /// <summary>
        /// Creates a new instance of a <see cref="ContentShareOverlayViewModel"/> from the provided screen info
        /// </summary>
        /// <param name="applicationManager">applicationManager</param>
        /// <param name="activeSessionManager">activeSessionManager</param>
        /// <param name="screenInfo">screenInfo</param>
        public ContentShareOverlayViewModel(IApplicationManager applicationManager, IActiveSessionManager activeSessionManager, ScreenInfo screenInfo,
                                            ScreensInfoSource screensInfo, IWeatherPersonModeManager weatherPersonModeManager)
            : this(applicationManager, activeSessionManager, screenInfo, (ContentShareSelection)null, (IEnumerable<ApplicationDescriptor>)null, screensInfo,
                    weatherPersonModeManager)
        {
        }
        /// <summary>
        /// Creates a new instance of a <see cref="ContentShareOverlayViewModel"/> from the provided screen info
        /// </summary>
        /// <param name="applicationManager"></param>
        /// <param name="activeSessionManager"></param>
        /// <param name="screenInfo"></param>
        /// <param name="initialSelection"></param>
        /// <param name="descriptors"></param>
        /// <param name="screensInfo"></param>
        /// <param name="weatherPersonModeManager"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public ContentShareOverlayViewModel(IApplicationManager applicationManager, IActiveSessionManager activeSessionManager, ScreenInfo screenInfo, ContentShareSelection initialSelection, IEnumerable<ApplicationDescriptor> descriptors, ScreensInfoSource screensInfo,
                                            IWeatherPersonModeManager weatherPersonModeManager)
        {
            //Initial sanity
            if (screenInfo == null)
            {
                // Arguments are checked in order: screenInfo, then its MonitorInfo, then the three
                // managers. The first failure throws.
                throw new ArgumentNullException("screenInfo", "Failed to create content share overlay view model");
            }
            if (screenInfo.MonitorInfo == null)
            {
                throw new ArgumentException("Failed to create content share overlay view model - No MonitorInfo");
            }
            if (applicationManager == null)
            {
                throw new ArgumentNullException(nameof(applicationManager), "Failed to create content share overlay view model");
            }
            if (activeSessionManager == null)
            {
                throw new ArgumentNullException(nameof(activeSessionManager), "Failed to create content share overlay view model");
            }

            if (weatherPersonModeManager == null)
            {
                throw new ArgumentNullException(nameof(weatherPersonModeManager), "Failed to create content share overlay view model");
            }


            this.applicationManager = applicationManager;
            this.activeSessionManager = activeSessionManager;
            this.weatherPersonModeManager = weatherPersonModeManager;

            //Save off provided properties
            this.screenInfo = screenInfo;
            this.initialSelection = initialSelection;
            this.descriptors = descriptors;

            // Created eagerly here, while the other commands are created on first read.
            this.SetHoverValueCommand = new DelegateCommand<object>(this.SetIsHovered);

            // Written to the field rather than the property, so no ShareComputerSoundEvent fires
            // and nothing is written back during construction.
            shareComputerSound = Properties.Settings.Default.ShareComputerSound;

            // Written to the field so the manager is not written back to.
            // CanSwitchToWeatherPersonMode and the popup flag stay false until the manager raises
            // its events.
            switchToWeatherPersonMode = weatherPersonModeManager.IsWeatherPersonModeEnabled;
            this.weatherPersonModeManager.WeatherPersonModeEnableEvent += OnWeatherPersonModeEvent;
            this.weatherPersonModeManager.WeatherPersonModePopUpEvent += OnWeatherPersonModePopUpEvent;
            this.weatherPersonModeManager.WeatherPersonModeVisibleEvent += OnWeatherPersonModeVisibleEvent;

            //If we have descriptors - create the view model (which will start the scan)
            if (descriptors != null)
            {
                // With the shorter constructor, descriptors is null, so no list is built and
                // ApplicationList stays null.
                CreateApplicationListViewModel(screensInfo);
            }

        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~ContentShareOverlayViewModel()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }
        /// <summary>
        /// Cleanup
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The cleanup has already run, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Occurs when the ContentShareOverlay has been canceled
        /// </summary>
        public event EventHandler<ContentShareCanceledEventArgs> CanceledEvent;
        /// <summary>
        /// Fires when a content share selection has been made
        /// </summary>
        public event EventHandler<ContentShareSelectedEventArgs> SelectedEvent;

        /// <summary>
        /// Occurs when the share computer sound selection has been made
        /// </summary>
        public event EventHandler<ShareComputerSoundEventArgs> ShareComputerSoundEvent;

        /// <summary>
        ///  Occurs when the video clip sharing request has been chosen
        /// </summary>
        public event EventHandler ShareVideoClipRequestedEvent;
        #endregion

        /// <summary>
        /// Read live from the session manager, and no change notification is raised for it.
        /// </summary>
        public bool IsUserLoggedIn => this.activeSessionManager.IsUserLoggedIn;

        #region Public Properties

        /// <summary>
        /// Setting this raises no PropertyChanged, so VerticalAlignment and
        /// ShouldDisplayAdvancedContentShareSelector reflect it only when bindings read them again.
        /// </summary>
        public bool IsAppListVisible { get; set; }

        /// <summary>
        /// Gets the display number for the view model
        /// </summary>
        public string DisplayNumber => screenInfo.DisplayNumber;
        /// <summary>
        /// Gets the monitor information for the view model
        /// </summary>
        public MonitorInfo MonitorInfo => screenInfo?.MonitorInfo;
        /// <summary>
        /// Gets a value indicating if the esc text should be shown
        /// </summary>
        public bool ShowEscText => true;
        /// <summary>
        /// Gets the vertical alignment for the content based on if the app list is open or closed
        /// </summary>
        public VerticalAlignment VerticalAlignment => this.IsAppListVisible ? VerticalAlignment.Stretch : VerticalAlignment.Top;

        /// <summary>
        /// Gets the button title
        /// </summary>
        public static string ButtonTitle => Properties.Resources.ContentShareOverlayWindow_ClickHereToStartSharingText;
        /// <summary>
        /// Gets the title for the application
        /// </summary>
        public string Title => Properties.Resources.ContentShareOverlay_AppList_Title + " " + this.DisplayNumber;
        /// <summary>
        /// Gets a reference to the application's list view model
        /// </summary>
        public ApplicationListViewModel ApplicationList
        {
            get
            {
                return this.applicationListViewModel;
            }
            protected set
            {
                // SetProperty raises PropertyChanged only when the reference actually changes.
                this.SetProperty(ref this.applicationListViewModel, value);
            }
        }

        public bool IsSharingButtonHovered
        {
            get
            {
                return this.isSharingButtonHovered;
            }
            set
            {
                this.SetProperty(ref this.isSharingButtonHovered, value);
            }
        }

        public bool IsShareAudioPopupOpen
        {
            get
            {
                return this.isShareAudioPopupOpen;
            }
            set
            {
                this.SetProperty(ref this.isShareAudioPopupOpen, value);
            }
        }

        public bool IsShareVideoPopupOpen
        {
            get
            {
                return this.isShareVideoPopupOpen;
            }
            set
            {
                this.SetProperty(ref this.isShareVideoPopupOpen, value);
            }
        }

        public bool ShareComputerSound
        {
            get { return this.shareComputerSound; }
            set
            {
                // SetProperty returns true only on a real change. Only then is the new value
                // stored in user settings, where ScreenSelectedCommand reads it, and the event
                // raised. Setting the same value does nothing.
                if (this.SetProperty(ref this.shareComputerSound, value))
                {
                    Properties.Settings.Default.ShareComputerSound = value;
                    this.ShareComputerSoundEvent?.Invoke(this, new ShareComputerSoundEventArgs(value));
                }
            }
        }

        public bool CanShareAudio
        {
            get { return this.сanShareAudio; }
            set { this.SetProperty(ref this.сanShareAudio, value); }
        }

        public bool SwitchToWeatherPersonMode
        {
            get { return this.switchToWeatherPersonMode; }
            set
            {
                // On a real change, the value is pushed to the manager and the popup is
                // re-notified, since the popup getter depends on this flag. If the manager then
                // raises its enable event with the same value, OnWeatherPersonModeEvent finds the
                // values equal and stops.
                if (this.SetProperty(ref this.switchToWeatherPersonMode, value))
                {
                    this.weatherPersonModeManager.IsWeatherPersonModeEnabled = value;
                    RaisePropertyChanged(nameof(ShowWeatherPersonModePopUp));
                }
            }
        }

        public bool CanSwitchToWeatherPersonMode
        {
            get { return this.canSwitchToWeatherPersonMode; }
            set { this.SetProperty(ref this.canSwitchToWeatherPersonMode, value); }
        }

        public bool ShowWeatherPersonModePopUp
        {
            // The popup shows only while weather person mode is switched on. A stored true
            // combined with the switch off reads as false.
            get { return this.showWeatherPersonModePopUp && this.switchToWeatherPersonMode; }
            set
            {
                // Writes to the manager only on a real change and only when the manager holds a
                // different value, which keeps manager-driven updates from being echoed back.
                if (this.SetProperty(ref this.showWeatherPersonModePopUp, value) &&
                    this.weatherPersonModeManager.IsWarningPopUpVisible != value)
                {
                    this.weatherPersonModeManager.IsWarningPopUpVisible = value;
                }
            }
        }

        public bool CanShareClip
        {
            get { return this.сanShareClip; }
            set { this.SetProperty(ref this.сanShareClip, value); }
        }

        public bool IsSharingPossible
        {
            get { return this.isSharingPossible; }
            set { this.SetProperty(ref this.isSharingPossible, value); }
        }

        public double Opacity
        {
            get { return this.opacity; }
            set { this.SetProperty(ref this.opacity, value); }
        }
        /// <summary>
        /// Computed on each read from the three flags; true when any one of them is true.
        /// </summary>
        public bool ShouldDisplayAdvancedContentShareSelector => this.IsAppListVisible || this.CanShareAudio || this.CanShareClip;
        #endregion

        #region Commands
        /// <summary>
        /// Created on first read and cached in cancelCommand.
        /// </summary>
        public ICommand CancelCommand => this.cancelCommand ?? (this.cancelCommand = new DelegateCommand(this.OnExecuteCancelCommand));
        private void OnExecuteCancelCommand()
        {
            this.FireCanceledEvent();
        }

        /// <summary>
        /// Builds a desktop selection for this monitor. Audio is read from the saved setting, which
        /// the ShareComputerSound setter keeps equal to the field, and weather mode is read from
        /// the manager.
        /// </summary>
        public DelegateCommand ScreenSelectedCommand => this.screenSelectedCommand ?? (this.screenSelectedCommand = new DelegateCommand(this.OnExecuteScreenSelectedCommand));
        private void OnExecuteScreenSelectedCommand()
        {
            var contentShareSelection = new ContentShareSelection()
            {
                ShareType = UIContentShareType.Desktop,
                DeviceName = screenInfo.MonitorInfo.DeviceName,
                MonitorNumber = screenInfo.MonitorNumber,
                EnableAudioSharing = Properties.Settings.Default.ShareComputerSound,
                EnableWeatherPersonMode = weatherPersonModeManager.IsWeatherPersonModeEnabled
            };

            this.FireSelectedEvent(contentShareSelection);
        }

        /// <summary>
        /// A new command object is returned on every read, unlike the cached cancel and screen
        /// commands.
        /// </summary>
        public ICommand OpenShareAudioPopupCommand => new DelegateCommand(() => this.OnExecuteOpenShareAudioPopup(true));
        public ICommand CloseShareAudioPopupCommand => new DelegateCommand(() => this.OnExecuteOpenShareAudioPopup(false));
        /// <summary>
        /// Opening the audio popup closes the video popup; closing it leaves the video popup as it
        /// is.
        /// </summary>
        private void OnExecuteOpenShareAudioPopup(bool value)
        {
            this.IsShareAudioPopupOpen = value;
            if (value)
            {
                this.IsShareVideoPopupOpen = false;
            }
        }

        public ICommand OpenShareVideoPopupCommand => new DelegateCommand(() => this.OnExecuteOpenShareVideoPopup(true));
        public ICommand CloseShareVideoPopupCommand => new DelegateCommand(() => this.OnExecuteOpenShareVideoPopup(false));
        /// <summary>
        /// The mirror of the audio popup logic: opening the video popup closes the audio popup.
        /// </summary>
        private void OnExecuteOpenShareVideoPopup(bool value)
        {
            this.IsShareVideoPopupOpen = value;
            if (value)
            {
                this.IsShareAudioPopupOpen = false;
            }
        }

        public ICommand ShareVideoClipCommand => new DelegateCommand(OnExecuteShareClip);
        private void OnExecuteShareClip()
        {
            // Raised on a thread-pool thread: first the clip request, then the cancel, so handlers
            // run off the UI thread and in that order.
            Task.Run(() =>
            {
                this.ShareVideoClipRequestedEvent?.Invoke(this, EventArgs.Empty);
                this.FireCanceledEvent();
            });
        }

        public ICommand SetHoverValueCommand { get; }
        private void SetIsHovered(object obj)
        {
            // The command parameter must be a boxed bool; any other value makes the cast throw.
            this.IsSharingButtonHovered = (bool) obj;
        }
        #endregion

        #region Private Event Handlers
        private void OnContentShareSelectedEvent(object sender, ContentShareSelectedEventArgs args)
        {
            // Forwards the child list's choice as this overlay's selection; null args become a
            // null selection.
            FireSelectedEvent(args?.Selection);
        }

        private void OnWeatherPersonModeVisibleEvent(object sender, EventArgs e)
        {
            // Updates the flag only when it differs from the manager, so no redundant
            // PropertyChanged is raised.
            if (this.CanSwitchToWeatherPersonMode != this.weatherPersonModeManager.IsWeatherPersonModeVisible)
            {
                this.CanSwitchToWeatherPersonMode = this.weatherPersonModeManager.IsWeatherPersonModeVisible;
            }
        }

        private void OnWeatherPersonModePopUpEvent(object sender, EventArgs e)
        {
            // Compares against the combined getter. Example: mode off and the manager's popup
            // visible gives false against true, so the setter stores true; the manager already
            // holds true, so nothing is written back, and the getter still reads false because the
            // mode is off.
            if (this.ShowWeatherPersonModePopUp != this.weatherPersonModeManager.IsWarningPopUpVisible)
            {
                this.ShowWeatherPersonModePopUp = this.weatherPersonModeManager.IsWarningPopUpVisible;
            }
        }

        private void OnWeatherPersonModeEvent(object sender, EventArgs e)
        {
            // Goes through the property so the popup notification fires as well; the setter's
            // write-back to the manager is then a no-op because the value already matches.
            if (this.SwitchToWeatherPersonMode != this.weatherPersonModeManager.IsWeatherPersonModeEnabled)
            {
                this.SwitchToWeatherPersonMode = this.weatherPersonModeManager.IsWeatherPersonModeEnabled;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>Creates the application list view model if it doesn't exist - also kicks off a scan</summary>
        private void CreateApplicationListViewModel(ScreensInfoSource screensInfo)
        {
            //Kill any existing
            this.DestroyApplicationListViewModel();

            //Create the new one
            this.applicationListViewModel = new ApplicationListViewModel(this.applicationManager, this.initialSelection, this.descriptors, screensInfo);

            //Listen for selection events
            this.applicationListViewModel.SelectedEvent += this.OnContentShareSelectedEvent;
        }
        /// <summary>Removes the application list ViewModel if one already exists</summary>
        private void DestroyApplicationListViewModel()
        {
            // The selection handler is detached before disposing, so the disposed child cannot
            // forward further selections.
            if (this.applicationListViewModel != null)
            {
                this.applicationListViewModel.SelectedEvent -= this.OnContentShareSelectedEvent;
                this.weatherPersonModeManager.WeatherPersonModeEnableEvent -= OnWeatherPersonModeEvent;
                this.weatherPersonModeManager.WeatherPersonModePopUpEvent -= OnWeatherPersonModePopUpEvent;
                this.weatherPersonModeManager.WeatherPersonModeVisibleEvent -= OnWeatherPersonModeVisibleEvent;

                this.applicationListViewModel.Dispose();
                this.applicationListViewModel = null;
            }
        }
        /// <summary>
        /// Fires the selected event
        /// </summary>
        /// <param name="selection"></param>
        private void FireSelectedEvent(ContentShareSelection selection)
        {
            // Reading the delegate into a local first means an unsubscribe between the null check
            // and the call cannot leave a null delegate. The selection passes through DeepCopy,
            // and null stays null.
            EventHandler<ContentShareSelectedEventArgs> localEvent = this.SelectedEvent;
            if (localEvent != null)
            {
                var eventArgs = new ContentShareSelectedEventArgs()
                {
                    Selection = selection?.DeepCopy()
                };
                localEvent(this, eventArgs);
            }
        }
        private void FireCanceledEvent()
        {
            // Uses the same local-copy pattern as FireSelectedEvent.
            EventHandler<ContentShareCanceledEventArgs> localEvent = this.CanceledEvent;
            if (localEvent != null)
            {
                localEvent(this, new ContentShareCanceledEventArgs());
            }
        }
        #endregion

        #region Private Values
        private readonly IApplicationManager applicationManager;
        private readonly IActiveSessionManager activeSessionManager;
        private readonly IWeatherPersonModeManager weatherPersonModeManager;
        private readonly ScreenInfo screenInfo;
        private readonly ContentShareSelection initialSelection;
        private readonly IEnumerable<ApplicationDescriptor> descriptors;
        private ApplicationListViewModel applicationListViewModel = null;
        private bool isSharingButtonHovered = false;
        private bool isShareAudioPopupOpen = false;
        private bool isShareVideoPopupOpen = false;
        private bool shareComputerSound;
        private bool сanShareAudio;
        private bool switchToWeatherPersonMode;
        private bool canSwitchToWeatherPersonMode;
        private bool showWeatherPersonModePopUp;
        private bool сanShareClip;
        /// <summary>
        /// The overlay starts fully opaque and with sharing treated as possible.
        /// </summary>
        private double opacity = 1;
        private bool isSharingPossible = true;
        /// <summary>
        /// Backing fields for the two commands that are created once and reused.
        /// </summary>
        private DelegateCommand cancelCommand;
        private DelegateCommand screenSelectedCommand;
        private bool disposedValue;
        #endregion
    }
}
