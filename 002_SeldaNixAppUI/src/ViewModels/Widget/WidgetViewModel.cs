using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.DTOs.Widget;
using SeldaNix.AppUI.Events.Widget;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.AppUI.ViewModels.Widget
{
    /// <summary>
    ///     The state the widget window shows: the meeting (mute states, remote video mode and layout),
    ///     the tool bar settings, closed captions and live reactions. Its commands are the widget's
    ///     buttons; each raises the event the widget window manager passes on to script code.
    /// </summary>
    public class WidgetViewModel : BindableBase, IDisposable
    {
        #region Fields

        private WidgetViewMode viewMode;
        private bool isWeatherPersonModeDisabled = true;
        private bool showSignalStrengthIndicators;
        private bool isHintVisible;
        private bool isWidgetWindowShown;
        private double contentShareReflectionImageWidth;
        private double contentShareReflectionImageHeight;
        private MeetingInfo meetingInfo = new MeetingInfo();
        private WidgetRemoteVideoMode remoteVideoMode;
        private WidgetRemoteVideoLayoutMode remoteVideoLayoutMode;
        private ClosedCaptioningInfo closedCaptioning;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="WidgetViewModel" /> class.
        /// </summary>
        /// <param name="applicationManager">The application manager</param>
        /// <param name="mediaClientLocator">The media client locator</param>
        /// <param name="weatherPersonModeManager">The weather person mode manager</param>
        /// <param name="settings">The settings the widget is shown with</param>
        public WidgetViewModel(IApplicationManager applicationManager,
                               IMediaClientLocator mediaClientLocator,
                               IWeatherPersonModeManager weatherPersonModeManager,
                               ShowWidgetSettings settings)
        {
            this.WeatherPersonManager = weatherPersonModeManager;
            if (settings != null)
            {
                this.viewMode = settings.ViewMode;
                this.showSignalStrengthIndicators = settings.ShowSignalStrengthIndicators;
                this.isHintVisible = settings.IsHintVisible;
                if (settings.InitialMeetingInfo != null)
                {
                    ApplyMeetingInfo(settings.InitialMeetingInfo);
                }
            }

            RestoreAppCommand = new DelegateCommand(() => RestoreAppEvent?.Invoke(this, new WidgetRestoreAppEventArgs()));
            // The mute buttons ask for the state opposite to the one the meeting reports.
            AudioMuteCommand = new DelegateCommand(() => AudioMuteEvent?.Invoke(this, new WidgetAudioMuteEventArgs { IsMuted = !MeetingInfo.IsOutgoingAudioMuted }));
            VideoMuteCommand = new DelegateCommand(() => VideoMuteEvent?.Invoke(this, new WidgetVideoMuteEventArgs { IsMuted = !MeetingInfo.IsOutgoingVideoMuted }));
            ConnectAudioCommand = new DelegateCommand(() => ConnectAudioEvent?.Invoke(this, EventArgs.Empty));
            StopPresentationCommand = new DelegateCommand(() => StopPresentationEvent?.Invoke(this, new WidgetStopPresentationEventArgs()));
            ShowLocalStatsCommand = new DelegateCommand(() => ShowLocalStatsEvent?.Invoke(this, EventArgs.Empty));
        }

        #endregion

        #region Events

        public event EventHandler<WidgetRestoreAppEventArgs> RestoreAppEvent;

        public event EventHandler<WidgetAudioMuteEventArgs> AudioMuteEvent;

        public event EventHandler ConnectAudioEvent;

        public event EventHandler<WidgetVideoMuteEventArgs> VideoMuteEvent;

        public event EventHandler<WidgetStopPresentationEventArgs> StopPresentationEvent;

        public event EventHandler ShowLocalStatsEvent;

        #endregion

        #region Properties

        /// <summary>
        ///     The weather person mode manager, whose presenter-over-content state the widget follows
        /// </summary>
        public IWeatherPersonModeManager WeatherPersonManager { get; }

        public WidgetViewMode ViewMode
        {
            get => this.viewMode;
            set => SetProperty(ref this.viewMode, value);
        }

        public bool IsWeatherPersonModeDisabled
        {
            get => this.isWeatherPersonModeDisabled;
            set => SetProperty(ref this.isWeatherPersonModeDisabled, value);
        }

        public bool ShowSignalStrengthIndicators
        {
            get => this.showSignalStrengthIndicators;
            set => SetProperty(ref this.showSignalStrengthIndicators, value);
        }

        public bool IsHintVisible
        {
            get => this.isHintVisible;
            set => SetProperty(ref this.isHintVisible, value);
        }

        /// <summary>
        ///     Whether the widget window has been shown
        /// </summary>
        public bool IsWidgetWindowShown
        {
            get => this.isWidgetWindowShown;
            set => SetProperty(ref this.isWidgetWindowShown, value);
        }

        /// <summary>
        ///     The width of the shared content's reflection shown in the weather person mode layout
        /// </summary>
        public double ContentShareReflectionImageWidth
        {
            get => this.contentShareReflectionImageWidth;
            set => SetProperty(ref this.contentShareReflectionImageWidth, value);
        }

        /// <summary>
        ///     The height of the shared content's reflection shown in the weather person mode layout
        /// </summary>
        public double ContentShareReflectionImageHeight
        {
            get => this.contentShareReflectionImageHeight;
            set => SetProperty(ref this.contentShareReflectionImageHeight, value);
        }

        /// <summary>
        ///     The meeting state last handed to the widget
        /// </summary>
        public MeetingInfo MeetingInfo
        {
            get => this.meetingInfo;
            private set => SetProperty(ref this.meetingInfo, value);
        }

        public WidgetRemoteVideoMode RemoteVideoMode
        {
            get => this.remoteVideoMode;
            private set => SetProperty(ref this.remoteVideoMode, value);
        }

        public WidgetRemoteVideoLayoutMode RemoteVideoLayoutMode
        {
            get => this.remoteVideoLayoutMode;
            private set => SetProperty(ref this.remoteVideoLayoutMode, value);
        }

        public ClosedCaptioningInfo ClosedCaptioning
        {
            get => this.closedCaptioning;
            private set => SetProperty(ref this.closedCaptioning, value);
        }

        /// <summary>
        ///     The live reactions the widget shows
        /// </summary>
        public LiveReactionPanelViewModel LiveReactions { get; } = new LiveReactionPanelViewModel();

        public ICommand RestoreAppCommand { get; }

        public ICommand AudioMuteCommand { get; }

        public ICommand VideoMuteCommand { get; }

        public ICommand ConnectAudioCommand { get; }

        public ICommand StopPresentationCommand { get; }

        public ICommand ShowLocalStatsCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        ///     Shows the new meeting state
        /// </summary>
        public Task UpdateDataAsync(MeetingInfo info)
        {
            if (info != null)
            {
                ApplyMeetingInfo(info);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        ///     Applies the tool bar settings: the layout, the signal strength indicators and the hint
        /// </summary>
        public Task UpdateWidgetToolBarAsync(ShowWidgetSettings settings)
        {
            ViewMode = settings.ViewMode;
            ShowSignalStrengthIndicators = settings.ShowSignalStrengthIndicators;
            IsHintVisible = settings.IsHintVisible;
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Shows the new closed captions
        /// </summary>
        public Task UpdateClosedCaptioningAsync(ClosedCaptioningInfo info)
        {
            ClosedCaptioning = info;
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Applies the live reactions display settings
        /// </summary>
        public Task UpdateLiveReactionsSettingsAsync(LiveReactionSettings settings)
        {
            LiveReactions.UpdateSettings(settings);
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Shows the new live reactions
        /// </summary>
        public Task UpdateLiveReactionsAsync(LiveReactionCollection liveReactionCollection)
        {
            LiveReactions.SetOrUpdateReactions(liveReactionCollection);
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Drops the subscribers of the widget's button events
        /// </summary>
        public void Dispose()
        {
            RestoreAppEvent = null;
            AudioMuteEvent = null;
            ConnectAudioEvent = null;
            VideoMuteEvent = null;
            StopPresentationEvent = null;
            ShowLocalStatsEvent = null;
        }

        private void ApplyMeetingInfo(MeetingInfo info)
        {
            MeetingInfo = info;
            RemoteVideoMode = info.VideoMode;
            RemoteVideoLayoutMode = info.VideoLayoutMode;
        }

        #endregion
    }
}
