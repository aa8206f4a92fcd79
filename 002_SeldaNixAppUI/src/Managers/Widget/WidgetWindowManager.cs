#region Namespace Imports

using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.DTOs.Widget;
using SeldaNix.AppUI.Events.Widget;
using SeldaNix.AppUI.Exceptions.Widget;
using SeldaNix.AppUI.Interfaces.Widget;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using SeldaNix.AppUI.Utilities.Widget;
using SeldaNix.AppUI.ViewModels.Widget;
using SeldaNix.AppUI.Views;
using SeldaNix.Common.UI.Services;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.Windows.Common.Native;
using SeldaNix.Windows.Common.Utilities;
using CSize = SeldaNix.AppUI.DTOs.Widget.WindowSize;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Windows.Interop;
#endregion

namespace SeldaNix.AppUI.Managers.Widget
{
    /// <summary>
    ///     Helper class that provides basic widget windows management
    /// </summary>
    public sealed class WidgetWindowManager : IWidgetWindowManager
    {
        #region Constants

        /// <summary>
        ///     The widget layout change monitor timer interval in milliseconds
        /// </summary>
        private const int WidgetLayoutChangeMonitorIntervalInMilliseconds = 1500;

        #endregion

        #region Private Member(s)

        /// <summary>
        ///     The application manager
        /// </summary>
        private readonly IApplicationManager applicationManager;

        /// <summary>
        ///     The logger
        /// </summary>
        private readonly ILogger logger = new LazyLogger<WidgetWindowManager>();

        /// <summary>
        ///     The media client locator
        /// </summary>
        private readonly IMediaClientLocator mediaClientLocator;

        /// <summary>
        ///     The window manager
        /// </summary>
        private readonly IWindowManager windowManager;

        /// <summary>
        ///     The window locker
        /// </summary>
        private readonly object windowLocker = new object();

        /// <summary>
        ///     The widget weather person mode manager
        /// </summary>
        private readonly IWeatherPersonModeManager weatherPersonModeManager;

        /// <summary>
        ///     The widget window
        /// </summary>
        private WidgetWindow widgetWindow;

        /// <summary>
        ///     The widget view model
        /// </summary>
        private WidgetViewModel widgetViewModel;

        /// <summary>
        ///     The widget layout change monitor timer
        /// </summary>
        private System.Timers.Timer widgetLayoutChangeMonitorTimer;

        /// <summary>
        ///     The atomic flag that indicates whether the widget is opening
        /// </summary>
        private long isOpeningAtomic;

        /// <summary>
        ///     The atomic flag that indicates whether the widget is closing
        /// </summary>
        private long isClosingAtomic;

        #endregion Private(s)

        #region Constructor(s)

        /// <summary>
        ///     Initializes a new instance of the <see cref="WidgetWindowManager" /> class.
        /// </summary>
        /// <param name="applicationManager">The application manager</param>
        /// <param name="windowManager">The window manager</param>
        /// <param name="mediaClientLocator">The media client locator</param>
        /// <param name="weatherPersonModeManager">The weather person mode manager</param>
        public WidgetWindowManager(
            IApplicationManager applicationManager,
            IWindowManager windowManager,
            IMediaClientLocator mediaClientLocator,
            IWeatherPersonModeManager weatherPersonModeManager)
        {
            // The window manager is the only dependency that may be null, and its single use is
            // guarded with a null-conditional call.
            this.applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), "Failed to create widget window manager");
            this.mediaClientLocator = mediaClientLocator ?? throw new ArgumentNullException(nameof(mediaClientLocator), "Failed to create widget window manager");
            this.weatherPersonModeManager = weatherPersonModeManager ?? throw new ArgumentNullException(nameof(weatherPersonModeManager), "Failed to create widget window manager");
            this.windowManager = windowManager;

            // The manager subscribes to the media client at construction, so the widget can close
            // on a terminal call state for as long as the manager lives.
            SubscribeToMediaClientEvents();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the media controller
        /// </summary>
        /// <value>
        ///     The media controller
        /// </value>
        private IMediaClientProxy MediaClient => mediaClientLocator.GetMediaClient();

        #endregion

        #region IDisposable Implementation

        /// <summary>
        ///     Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is disposed; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisposed { get; private set; }

        /// <summary>
        ///     Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Dispose is idempotent. The finalizer path does not touch managed objects.
            if (IsDisposed)
            {
                return;
            }

            try
            {
                if (disposing)
                {
                    // Destroy resources
                    this.StopWidgetLayoutChangedMonitor();

                    // The forced close runs before the view model is destroyed, because it reads the
                    // widget info. The forced close raises no closed event.
                    ForceWidgetToClose();
                    DestroyWidgetViewModel();
                }
            }
            finally
            {
                // Mark object as disposed
                IsDisposed = true;
            }
        }

        /// <summary>
        ///     Finalizes an instance of the <see cref="WidgetWindowManager" /> class.
        /// </summary>
        ~WidgetWindowManager()
        {
            Dispose(false);
        }

        /// <summary>
        ///     Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once disposed explicitly, the finalizer is not run.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IWidgetWindowManager Implementation

        /// <summary>
        ///     Occurs when widget window is opened
        /// </summary>
        public event EventHandler<WidgetOpenedEventArgs> WidgetOpenedEvent;

        /// <summary>
        ///     Occurs when widget window is closed
        /// </summary>
        public event EventHandler<WidgetClosedEventArgs> WidgetClosedEvent;

        /// <summary>
        ///     Occurs when widget window layout is updated
        /// </summary>
        public event EventHandler<WidgetLayoutChangedEventArgs> WidgetLayoutChangedEvent;

        /// <summary>
        ///     Occurs when widget audio mute state changed
        /// </summary>
        public event EventHandler<WidgetAudioMuteEventArgs> AudioMuteEvent;

        /// <summary>
        ///     Occurs when connect audio button clicked
        /// </summary>
        public event EventHandler ConnectAudioEvent;

        /// <summary>
        ///     Occurs when widget video mute state changed
        /// </summary>
        public event EventHandler<WidgetVideoMuteEventArgs> VideoMuteEvent;

        /// <summary>
        ///     Occurs when stop presentation button is clicked
        /// </summary>
        public event EventHandler<WidgetStopPresentationEventArgs> StopPresentationEvent;

        /// <summary>
        ///     Occurs when show local stats button is clicked
        /// </summary>
        public event EventHandler ShowLocalStatsEvent;

        /// <summary>
        ///     Gets a value indicating whether the widget is opening.
        /// </summary>
        /// <value>
        ///     <c> true </c> if the widget is opening; otherwise, <c> false </c>.
        /// </value>
        public bool IsWidgetOpening
        {
            // The flags are stored as longs and accessed through Interlocked, so threads see them
            // consistently without a lock.
            get => Interlocked.Read(ref this.isOpeningAtomic) != 0;

            private set
            {
                if (value)
                {
                    Interlocked.Exchange(ref this.isOpeningAtomic, 1);
                }
                else
                {
                    Interlocked.Exchange(ref this.isOpeningAtomic, 0);
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the widget is open.
        /// </summary>
        /// <value>
        ///     <c> true </c> if the widget is open; otherwise, <c> false </c>.
        /// </value>
        public bool IsWidgetOpen
        {
            get => GetIsWidgetOpen();
        }

        /// <summary>
        ///     Gets a value indicating whether the widget is closing.
        /// </summary>
        /// <value>
        ///     <c> true </c> if the widget is closing; otherwise, <c> false </c>.
        /// </value>
        public bool IsWidgetClosing
        {
            get => Interlocked.Read(ref this.isClosingAtomic) != 0;

            private set
            {
                if (value)
                {
                    Interlocked.Exchange(ref this.isClosingAtomic, 1);
                }
                else
                {
                    Interlocked.Exchange(ref this.isClosingAtomic, 0);
                }
            }
        }

        /// <summary>
        ///     The current widget show settings
        /// </summary>
        public ShowWidgetSettings ShowSettings { get; private set; }

        /// <summary>
        ///     Gets a clone of the current widget info
        /// </summary>
        public WidgetInfo WidgetInfo => GetWidgetInfo();

        /// <summary>
        ///     Gets last widget info value
        /// </summary>
        /// <value>
        ///     Last widget info value
        /// </value>
        public WidgetInfo LastWidgetInfo { get; private set; }

        /// <summary>
        ///     Gets reports remote layout type and the reported number of columns
        /// </summary>
        /// <value>
        ///     Last widget remote layout details value
        /// </value>
        public WidgetRemoteLayoutDetails RemoteLayoutDetails { get; private set; }

        /// <summary>
        ///     Gets or sets optional manager specific user data
        /// </summary>
        public object UserData { get; set; }

        /// <summary>
        ///     Shows widget window
        /// </summary>
        /// <param name="settings">The widget configuration settings</param>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        ///     The value of the <see cref="SeldaNix.AppUI.DTOs.Widget.WidgetInfo" /> parameter contains widget info
        ///     that describes new widget state.
        /// </returns>
        public async Task<WidgetInfo> ShowAsync(ShowWidgetSettings settings)
        {
            // Don't try to restart widget
            if (IsWidgetOpening)
            {
                return null;
            }

            WidgetInfo result = null;
            Exception error = null;

            // SMPS-2390/SMPS-2391: the widget window must be initialized in App UI/MAIN thread
            await this.applicationManager.Dispatcher.RunAsync(async () =>
                        {
                            try
                            {
                                // If the result is null, or the window is not loaded after the
                                // await, the attempt counts as a failure even though nothing
                                // threw.
                                result = await OpenWidgetInternalAsync(settings).ConfigureAwait(false);
                                if (result == null || !IsWidgetOpen)
                                {
                                    error = new WidgetOpenFailedException("Failed to open widget");
                                }
                            }
                            catch (Exception ex)
                            {
                                error = ex;
                            }
                            finally
                            {
                                if (error != null)
                                {
                                    // On failure the state fields are cleared so a later ShowAsync
                                    // can try again. The error is not rethrown, so the caller sees
                                    // only a null result.
                                    ResetWidgetState();
                                }
                            }
                        })
                        .ContinueWith(_ =>
                        {
                            // The continuation runs whether the delegate succeeded or failed, so
                            // the opening flag is always cleared. The opened event is raised only
                            // on success.
                            this.IsWidgetOpening = false;

                            if (error == null)
                            {
                                FireOpenedEvent(result);
                            }
                        })
                        .ConfigureAwait(false);

            return result;
        }

        /// <summary>
        ///     Updates widget window with new information
        /// </summary>
        /// <param name="info">The new widget configuration information</param>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        /// </returns>
        public async Task UpdateAsync(MeetingInfo info)
        {
            // Updates that arrive before any widget has been created are dropped without any
            // error.
            if (this.widgetViewModel == null)
            {
                return;
            }

            // The info is trimmed before it reaches the view model, and the layout monitor starts
            // only after the first successful update.
            AdornMeetingInfo(info);

            await this.widgetViewModel.UpdateDataAsync(info)
                      .ConfigureAwait(false);

            this.StartWidgetLayoutChangeMonitor();
        }

        /// <summary>
        ///     Closes widget window
        /// </summary>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        ///     The value of the
        ///     <see
        ///         cref="T:SeldaNix.AppUI.DTOs.Widget.WidgetInfo" />
        ///     parameter contains widget info that describes new widget state.
        /// </returns>
        public async Task<WidgetInfo> CloseAsync()
        {
            // While a close is in progress, further calls return null straight away.
            if (IsWidgetClosing)
            {
                return null;
            }

            WidgetInfo result = null;
            Exception error = null;

            // SMPS-2390/SMPS-2391: the widget window must be initialized in App UI/MAIN thread
            await this.applicationManager.Dispatcher.RunAsync(async () =>
                        {
                            try
                            {
                                // If no window is open, nothing is closed, the result stays null
                                // and no error is recorded. The continuation still resets state
                                // and raises the closed event with null info.
                                if (IsWidgetOpen)
                                {
                                    result = await CloseWidgetInternalAsync().ConfigureAwait(false);
                                    if (result == null || IsWidgetOpen)
                                    {
                                        error = new WidgetCloseFailedException("Failed to close widget");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                error = ex;
                            }
                            finally
                            {
                                if (error != null)
                                {
                                    ResetWidgetState();
                                    // The error is rethrown out of the dispatcher delegate after
                                    // the state is reset. The ContinueWith below runs either way,
                                    // and it fires the closed event only when no error was
                                    // recorded.
                                    throw error;
                                }
                            }
                        })
                        .ContinueWith(_ =>
                        {
                            // State is reset again after the close, whatever the outcome, so the
                            // closing flag cannot stay set.
                            ResetWidgetState();

                            if (error == null)
                            {
                                FireClosedEvent(result);
                            }
                        })
                        .ConfigureAwait(false);

            return result;
        }

        /// <summary>
        ///     Returns current state of the widget
        /// </summary>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        ///     The value of the <see cref="SeldaNix.AppUI.DTOs.Widget.WidgetInfo" /> parameter contains widget info
        ///     that describes new widget state.
        /// </returns>
        public async Task<WidgetInfo> GetWidgetInfoAsync()
        {
            WidgetInfo result = null;
            // The widget state is read inline on the UI thread. From any other thread it is read
            // through the dispatcher and awaited.
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                result = GetWidgetInfoInternal();
            }
            else
            {
                await this.applicationManager.Dispatcher.RunAsync(()=> { result = GetWidgetInfoInternal(); })
                          .ConfigureAwait(false);
            }

            return result;
        }

        /// <summary>
        ///     Brings widget window to front
        /// </summary>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        /// </returns>
        public async Task BringToFrontAsync()
        {
            // Bringing the window forward must run on the UI thread, so off-thread calls are
            // marshaled there.
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                BringToFrontInternal();
            }
            else
            {
                await this.applicationManager.Dispatcher.RunAsync(BringToFrontInternal).ConfigureAwait(false);
            }
        }

        /// <summary>
        ///     Updates widget toolbar with new settings
        /// </summary>
        /// <param name="settings">The new widget toolbar settings</param>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        /// </returns>
        public async Task UpdateWidgetToolBarAsync(ShowWidgetSettings settings)
        {
            if (this.widgetViewModel == null)
            {
                return;
            }

            // Null toolbar settings are ignored, and so are calls made when no widget exists.
            if (settings == null)
            {
                return;
            }

            await this.widgetViewModel.UpdateWidgetToolBarAsync(settings).ConfigureAwait(false);
        }

        /// <summary>
        ///     Updates closed captioning block with new data.
        /// </summary>
        /// <param name="info">The closed captioning data</param>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        /// </returns>
        public async Task UpdateClosedCaptioningAsync(ClosedCaptioningInfo info)
        {
            if (this.widgetViewModel == null)
            {
                return;
            }

            await this.widgetViewModel
                      .UpdateClosedCaptioningAsync(info)
                      .ConfigureAwait(false);
        }

        /// <summary>
        ///     Updates LiveReactions settings
        /// </summary>
        /// <param name="settings">The settings</param>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        /// </returns>
        public async Task UpdateLiveReactionsSettingsAsync(LiveReactionSettings settings)
        {
            // Updates are ignored when there is no widget or when the settings are null.
            if (this.widgetViewModel == null || settings == null)
            {
                return;
            }

            await this.widgetViewModel.UpdateLiveReactionsSettingsAsync(settings).ConfigureAwait(false);
        }

        /// <summary>
        ///     Updates LiveReactions
        /// </summary>
        /// <param name="liveReactionCollection">The liveReactionCollection</param>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        /// </returns>
        public async Task UpdateLiveReactionsAsync(LiveReactionCollection liveReactionCollection)
        {
            if (this.widgetViewModel == null)
            {
                return;
            }

            await this.widgetViewModel
                .UpdateLiveReactionsAsync(liveReactionCollection)
                .ConfigureAwait(false);
        }

        #endregion

        #region Widget Window Support

        /// <summary>
        ///     Subscribes to widget window events
        /// </summary>
        private void SubscribeToWindowEvents()
        {
            if (this.widgetWindow == null)
            {
                throw new InvalidOperationException("No window to subscribe to");
            }

            // Event handlers must be attached on the window's own thread, so the work is marshaled
            // through the dispatcher.
            ExecuteOnDispatcher(SubscribeToWindowEventsInternal);
        }

        /// <summary>
        ///     Subscribes to widget window events
        /// </summary>
        private void SubscribeToWindowEventsInternal()
        {
            if (this.widgetWindow == null)
            {
                throw new InvalidOperationException("No window to subscribe to");
            }

            // Any existing handlers are removed before they are added, so calling this more than
            // once does not attach them twice.
            UnsubscribeFromWindowEventsInternal();
            this.widgetWindow.Closing += this.OnWidgetWindowClosing;
            this.widgetWindow.Closed += this.OnWidgetWindowClosed;
            this.widgetWindow.SizeChanged += this.OnWidgetWindowSizeChanged;
        }

        /// <summary>
        ///     Unsubscribes to widget window events
        /// </summary>
        private void UnsubscribeFromWindowEvents()
        {
            if (this.widgetWindow == null)
            {
                return;
            }

            ExecuteOnDispatcher(UnsubscribeFromWindowEventsInternal);
        }

        /// <summary>
        ///     Unsubscribes to widget window events
        /// </summary>
        private void UnsubscribeFromWindowEventsInternal()
        {
            if (this.widgetWindow == null)
            {
                return;
            }

            this.widgetWindow.Closing -= this.OnWidgetWindowClosing;
            this.widgetWindow.Closed -= this.OnWidgetWindowClosed;
            this.widgetWindow.SizeChanged -= this.OnWidgetWindowSizeChanged;
        }

        /// <summary>
        ///     Called when the widget window is closed.
        /// </summary>
        private void OnWidgetWindowClosed(object sender, EventArgs e)
        {
            // This handler runs only when the window closes by itself, for example when the user
            // closes it. Closes started by the manager detach the handler first.
            this.StopWidgetLayoutChangedMonitor();
            UnsubscribeFromWindowEvents();

            // The snapshot captured on Closing is kept. The info is read here only when no
            // snapshot exists.
            if (this.LastWidgetInfo == null)
            {
                this.LastWidgetInfo = this.WidgetInfo;
            }

            this.LastWidgetInfo.IsOpen = false;

            ResetWidgetState();
            FireClosedEvent(this.LastWidgetInfo);
        }

        /// <summary>
        ///     Called when widget window is closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Close event args</param>
        private void OnWidgetWindowClosing(object sender, CancelEventArgs e)
        {
            // The info is captured on Closing, while the window is still loaded, because it can no
            // longer be read accurately once the window has closed.
            this.StopWidgetLayoutChangedMonitor();
            this.LastWidgetInfo = this.WidgetInfo;
            this.IsWidgetClosing = true;
        }

        /// <summary>
        ///     Called when widget window is changed
        /// </summary>
        /// <param name="sender">The widget window sender</param>
        /// <param name="e">Size changed event args</param>
        private void OnWidgetWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each resize restarts the timer interval, so layout polling waits until resizing
            // settles, but only while the monitor is running.
            this.DebounceWidgetLayoutChangeMonitor();
        }

        #endregion

        #region Media Controller Support

        /// <summary>
        ///     Subscribes to media controller events
        /// </summary>
        private void SubscribeToMediaClientEvents()
        {
            UnsubscribeFromMediaClientEvents();

            // The client is fetched from the locator again on each access. If no client exists
            // yet, no subscription is made.
            if (this.MediaClient != null)
            {
                this.MediaClient.StateChangedEvent += this.OnMediaClientStateChanged;
            }
        }

        /// <summary>
        ///     UnSubscribes from media controller events
        /// </summary>
        private void UnsubscribeFromMediaClientEvents()
        {
            if (this.MediaClient == null)
            {
                return;
            }

            this.MediaClient.StateChangedEvent -= this.OnMediaClientStateChanged;
        }
        #endregion

        #region Media Controller Events Handling

        /// <summary>
        ///     Called when media client state is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">State change event args</param>
        private void OnMediaClientStateChanged(object sender, MediaClientStateChangedEventArgs e)
        {
            this.HandleMediaControllerStateChanged(e.NewValue);
        }

        #endregion

        #region Media Controller Events Handling

        /// <summary>
        ///     Called when media client state is changed
        /// </summary>
        /// <param name="newState">The new state</param>
        private void HandleMediaControllerStateChanged(MediaClientState newState)
        {
            // The state is cast to a short and compared by its numeric value. Only the values 0
            // and 2 lead to the widget being closed.
            short index = (short)newState;
            if ((index == 0) || (index == 2))
            {
                // Media controller went to an terminal sate
                // Closing widget if open
                HandleMediaControllerTerminalEvent()
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        ///     Handles the situation when media controller went into terminal state
        /// </summary>
        private async Task HandleMediaControllerTerminalEvent()
        {
            // No forced close is started while a close is already in progress or while no widget
            // is open. The forced close raises the closed event.
            if (this.IsWidgetClosing)
            {
                return;
            }

            if (!this.IsWidgetOpen)
            {
                return;
            }

            await ForceWidgetToCloseAsync(true)
                .ConfigureAwait(false);
        }

        #endregion Media Controller Events Handling

        #region Widget View Model Support

        /// <summary>
        ///     Called when restore app event is fired
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Restore app event args</param>
        private void OnRestoreAppEvent(object sender, WidgetRestoreAppEventArgs e)
        {
            // The widget's restore app action brings the main app window to the top.
            WindowUtilities.BringWindowToTop(this.applicationManager.AppMainWindow);
        }

        /// <summary>
        ///     Called when audio mute event is fired
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Audio mute event args</param>
        private void OnAudioMuteEvent(object sender, WidgetAudioMuteEventArgs e)
        {
            FireAudioMuteEvent(e);
        }

        /// <summary>
        ///     Called when video mute event is fired
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Video mute event args</param>
        private void OnVideoMuteEvent(object sender, WidgetVideoMuteEventArgs e)
        {
            FireVideoMuteEvent(e);
        }

        /// <summary>
        ///     Called when stop presentation event is fired
        /// </summary>
        /// <param name="sender">Stop presentation event args</param>
        private void OnStopPresentationEvent(object sender, WidgetStopPresentationEventArgs e)
        {
            FireStopPresentationEvent(e);
        }

        /// <summary>
        ///     Called when show local stats event is fired
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Event args</param>
        private void OnShowLocalStatsEvent(object sender, EventArgs e)
        {
            FireShowLocalStatsEvent(e);
        }

        #endregion

        /// <summary>
        ///     Adorns the meeting information with optional data
        ///     that is not expected to be changed frequently.
        /// </summary>
        /// <param name="meetingInfo">The meeting information</param>
        private static void AdornMeetingInfo(MeetingInfo meetingInfo)
        {
            if (meetingInfo == null)
            {
                return;
            }

            // Optimization for grid view widget mode
            // Clear participant image BLOBs for visual participants if participant profile images
            // need not to be shown.
            if (!meetingInfo.ShowProfilePicture)
            {
                if (meetingInfo.VisualParticipants != null && meetingInfo.VisualParticipants.Count > 0)
                {
                    foreach (var participant in meetingInfo.VisualParticipants)
                    {
                        if (participant != null)
                        {
                            if (participant.ParticipantImage != null)
                            {
                                participant.ParticipantImage = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Returns widget window bounds
        /// </summary>
        /// <param name="window">The window</param>
        /// <returns>The window bounds</returns>
        private static WindowRect GetWindowBounds(Window window)
        {
            if (window == null)
            {
                return null;
            }
            double scaleX = 1d;
            double scaleY = 1d;
            // The device transform holds the DPI scale. M11 scales X and M22 scales Y. For
            // example, at 150% scaling a left edge of 100 DIPs becomes 150. If the window has no
            // presentation source yet, a factor of 1 is used.
            PresentationSource source = PresentationSource.FromVisual(window);
            if (source?.CompositionTarget != null)
            {
                scaleX = source.CompositionTarget.TransformToDevice.M11;
                scaleY = source.CompositionTarget.TransformToDevice.M22;
            }

            // RestoreBounds gives the normal-state rectangle, so a minimized or maximized widget
            // still reports where it will come back to.
            Rect bounds = window.RestoreBounds;


            return new WindowRect
            {

                Position = new WindowPosition
                {
                    X = (int)(bounds.X * scaleX),
                    Y = (int)(bounds.Y * scaleY)
                },
                Size = new CSize
                {
                    Width = (int)(bounds.Width),
                    Height = (int)(bounds.Height)
                }
            };
        }

        /// <summary>
        ///     Applies widget placement strategy
        /// </summary>
        /// <param name="window">The window which placement is being adjusted</param>
        /// <param name="thePlacementTarget">Placement target</param>
        /// <param name="bounds">Desired window bounds</param>
        private void ApplyWindowPlacementStrategy(Window window, Window thePlacementTarget, WindowRect bounds)
        {
            logger.Info("[ApplyWindowPlacementStrategy] called");

            Rect boundingRect = Rect.Empty;
            // Restored bounds are used only when they are valid and have a positive size. The
            // minimum size passed for them is 296 by 167. An empty result falls back to the
            // default placement next to the main window.
            if (bounds != null && bounds.IsValid() && bounds.Size.IsPositiveSize())
            {
                var minSize = new Size(WidgetWindowConstants.MinimumWindowWidth, WidgetWindowConstants.MinimumWindowHeight);
                boundingRect = RestoreBoundsWindowPlacementStrategy.CalculatePlacement(window, minSize, bounds);
            }

            if (boundingRect.IsEmpty)
            {
                boundingRect = DefaultWindowPlacementStrategy.CalculatePlacement(thePlacementTarget);
            }

            logger.Info("[ApplyWindowPlacementStrategy] boundingRect calculated: " + JsonConvert.SerializeObject(boundingRect, Formatting.Indented));
            // The size is set through WPF in DIPs. SetWindowPos then moves the window only, with
            // NOSIZE, without changing its z-order and without activating it.
            window.Width = boundingRect.Width;
            window.Height = boundingRect.Height;
            WindowNativeMethods.SetWindowPos(
                new WindowInteropHelper(window).Handle,
                IntPtr.Zero,
                (int)boundingRect.Left,
                (int)boundingRect.Top,
                0,
                0,
                (SWP.NOSIZE | SWP.NOZORDER | SWP.NOACTIVATE));
        }

        /// <summary>
        ///     Executes the callback on dispatcher
        /// </summary>
        /// <param name="callback">The callback</param>
        private void ExecuteOnDispatcher(Action callback)
        {
            // When there is no dispatcher, the callback is skipped without any error.
            if (callback == null || this.applicationManager?.Dispatcher == null)
            {
                return;
            }

            // If the call is already on the UI thread, the callback runs inline. Otherwise it runs
            // synchronously through the dispatcher.
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                callback();
            }
            else
            {
                this.applicationManager.Dispatcher.Run(callback);
            }
        }

        /// <summary>
        ///     Executes the callback on dispatcher async
        /// </summary>
        /// <param name="callback">The callback</param>
        private void ExecuteOnDispatcherAsync(Action callback)
        {
            if (callback == null || this.applicationManager?.Dispatcher == null)
            {
                return;
            }

            // The callback is queued and its task is not awaited, so it may run after this method
            // has returned.
            this.applicationManager.Dispatcher.RunAsync(callback);
        }

        /// <summary>
        ///     Returns current state of the widget
        /// </summary>
        /// <returns>
        ///     <c>true</c> if widget is open, <c>false</c> otherwise
        /// </returns>
        private bool GetIsWidgetOpen()
        {
            bool isOpen = false;

            // If this is called off the UI thread, the caller blocks until the dispatcher has read
            // the state.
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                isOpen = GetIsWidgetOpenInternal();
            }
            else
            {
                this.applicationManager.Dispatcher.Run(() => { isOpen = GetIsWidgetOpenInternal(); });
            }

            return isOpen;
        }

        /// <summary>
        ///     Returns current state of the widget
        /// </summary>
        /// <returns>
        ///     <c>true</c> if widget is open, <c>false</c> otherwise
        /// </returns>
        private bool GetIsWidgetOpenInternal()
        {
            // The window is counted as open only once it is loaded. A window that has been created
            // but not loaded yet counts as closed.
            lock (this.windowLocker)
            {
                // Reading IsLoaded requires the window's own thread, which is why callers of this
                // method marshal to the dispatcher first.
                return this.widgetWindow != null && this.widgetWindow.IsLoaded;
            }
        }

        /// <summary>
        ///     Returns current state of the widget
        /// </summary>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        ///     The value of the
        ///     <see cref="SeldaNix.AppUI.DTOs.Widget.WidgetInfo" /> parameter contains widget info
        ///     that describes new widget state.
        /// </returns>
        private WidgetInfo GetWidgetInfo()
        {
            WidgetInfo result = null;

            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                result = GetWidgetInfoInternal();
            }
            else
            {
                this.applicationManager.Dispatcher.Run(()=> { result = GetWidgetInfoInternal(); });
            }

            return result;
        }

        /// <summary>
        ///     Returns current state of the widget
        /// </summary>
        /// <returns>
        ///     The value of the
        ///     <see cref="SeldaNix.AppUI.DTOs.Widget.WidgetInfo" /> parameter contains widget info
        ///     that describes new widget state.
        /// </returns>
        private WidgetInfo GetWidgetInfoInternal()
        {
            lock (this.windowLocker)
            {
                var result = new WidgetInfo();

                // When there is no window, a default WidgetInfo is returned rather than null.
                if (this.widgetWindow != null)
                {
                    result.IsOpen = this.widgetWindow.IsLoaded;
                    result.IsActive = this.widgetWindow.IsActive;
                    result.IsMinimized = this.widgetWindow.WindowState == WindowState.Minimized;
                    result.Bounds = GetWindowBounds(this.widgetWindow);
                    // This branch expects widgetViewModel to be set whenever widgetWindow is set.
                    // CreateWidgetWindow assigns them together.
                    result.ViewMode = this.widgetViewModel.ViewMode;
                    result.ShowSignalStrengthIndicators = this.widgetViewModel.ShowSignalStrengthIndicators;
                    result.IsHintVisible = this.widgetViewModel.IsHintVisible;
                }
                return result;
            }
        }

        /// <summary>
        ///     Reset widget state
        /// </summary>
        private void ResetWidgetState()
        {
            lock (this.windowLocker)
            {
                // Both flags, the window reference, the show settings and the layout details are
                // cleared together under windowLocker. The view model and LastWidgetInfo are kept.
                this.IsWidgetClosing = false;
                this.IsWidgetOpening = false;
                this.widgetWindow = null;
                this.ShowSettings = null;
                this.RemoteLayoutDetails = null;
            }
        }

        /// <summary>
        ///     Updates widget layout info
        /// </summary>
        private void UpdateWidgetVideoLayoutInfo()
        {
            ExecuteOnDispatcherAsync(UpdateWidgetVideoLayoutInfoInternal);
        }

        /// <summary>
        ///     Updates widget layout info
        /// </summary>
        private void UpdateWidgetVideoLayoutInfoInternal()
        {
            // The layout details are built fresh on each tick from the view model and the window,
            // and then compared with the stored value.
            var remoteLayoutDetails = new WidgetRemoteLayoutDetails();

            if (this.widgetViewModel != null)
            {
                remoteLayoutDetails.VideoMode = this.widgetViewModel.RemoteVideoMode;
                remoteLayoutDetails.VideoLayoutMode = this.widgetViewModel.RemoteVideoLayoutMode;
            }

            lock (this.windowLocker)
            {
                // The window fills in its part of the layout details, such as the reported
                // columns, under the lock so that the window is not swapped out partway through.
                this.widgetWindow?.GetRemoteLayoutDetails(remoteLayoutDetails);
            }

            // The stored value is replaced and the layout event raised whenever the comparison
            // says the values differ.
            if (this.RemoteLayoutDetails == null || this.RemoteLayoutDetails != remoteLayoutDetails)
            {
                this.RemoteLayoutDetails = remoteLayoutDetails;
                FireLayoutUpdatedEvent(this.RemoteLayoutDetails);
            }
        }

        /// <summary>
        ///     Starts timer that monitors widget layout changes
        /// </summary>
        private void StartWidgetLayoutChangeMonitor()
        {
            if (this.widgetLayoutChangeMonitorTimer == null)
            {
                // The timer is created only once, on the first UpdateAsync. Later updates leave it
                // running. It fires every 1500 ms on a thread-pool thread until it is stopped.
                this.widgetLayoutChangeMonitorTimer = new System.Timers.Timer
                {
                    AutoReset = true,
                    Interval = WidgetLayoutChangeMonitorIntervalInMilliseconds
                };
                // Elapsed runs off the UI thread, so the layout read is posted to the dispatcher
                // asynchronously and the timer thread does not block.
                this.widgetLayoutChangeMonitorTimer.Elapsed += (s, e) => { UpdateWidgetVideoLayoutInfo(); };
                this.widgetLayoutChangeMonitorTimer.Start();
            }
        }

        /// <summary>
        ///     Stops timer that monitors widget layout changes
        /// </summary>
        private void StopWidgetLayoutChangedMonitor()
        {
            if (this.widgetLayoutChangeMonitorTimer != null)
            {
                // Disposing the timer stops it. A new one is created by the next UpdateAsync.
                this.widgetLayoutChangeMonitorTimer.Dispose();
                this.widgetLayoutChangeMonitorTimer = null;
            }
        }

        /// <summary>
        ///     Debounce timer that monitors widget layout changes
        /// </summary>
        private void DebounceWidgetLayoutChangeMonitor()
        {
            // Stopping and starting a System.Timers.Timer resets its countdown to the full
            // interval of 1500 ms.
            if (this.widgetLayoutChangeMonitorTimer != null)
            {
                this.widgetLayoutChangeMonitorTimer.Stop();
                this.widgetLayoutChangeMonitorTimer.Start();
            }
        }

        /// <summary>
        ///     Shows widget window
        /// </summary>
        /// <param name="settings">The widget configuration settings</param>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        ///     The value of the <see cref="SeldaNix.AppUI.DTOs.Widget.WidgetInfo" /> parameter contains widget info
        ///     that describes new widget state.
        /// </returns>
        private async Task<WidgetInfo> OpenWidgetInternalAsync(ShowWidgetSettings settings)
        {
            // Any widget that is already open is force-closed without a closed event before a new
            // one is created. Only one widget window is managed at a time.
            if (IsWidgetOpen)
            {
                await ForceWidgetToCloseAsync().ConfigureAwait(false);
            }

            WidgetWindow windowToOpen;

            lock (this.windowLocker)
            {
                // The settings are deep-copied so that later changes the caller makes cannot
                // affect the window. Null settings fall back to the defaults. The copy is kept in
                // ShowSettings, which SourceInitialized reads later for the bounds.
                this.ShowSettings = settings?.DeepCopy() ?? ShowWidgetSettings.GetDefaults();
                AdornMeetingInfo(this.ShowSettings.InitialMeetingInfo);
                this.widgetWindow = CreateWidgetWindow(this.ShowSettings);
                // IsWidgetOpening is set under the lock together with the new window. ShowAsync
                // clears it in its continuation, and ResetWidgetState clears it if opening fails.
                this.IsWidgetOpening = true;
                windowToOpen = this.widgetWindow;
            }

            var loadedEvent = new TaskCompletionSource<WidgetInfo>();

            RoutedEventHandler loadedHandler = null;
            // The handler removes itself when it first runs, so it fires only once for this
            // window. It then brings the widget to the front, records LastWidgetInfo and completes
            // the task that OpenWidgetInternalAsync is waiting on.
            loadedHandler = (sender, args) => {
                if (windowToOpen != null && loadedHandler != null)
                {
                    windowToOpen.Loaded -= loadedHandler;
                    BringToFrontInternal();
                }
                this.LastWidgetInfo = this.WidgetInfo;
                if (applicationManager.AppMainWindow != null)
                {
                    // A new handler is added to the main window's Closing event on each load, so
                    // the widget closes along with the app. The handler reads the field at that
                    // moment rather than capturing windowToOpen, so it closes whatever widget is
                    // current.
                    applicationManager.AppMainWindow.Closing += (s,e) => { this.widgetWindow?.Close(); };
                }
                // SetResult is called once per load. Removing the handler above means a second
                // Loaded event cannot call it again, which would throw.
                loadedEvent.SetResult(this.WidgetInfo);
            };

            windowToOpen.Loaded += loadedHandler;
            
            // Placement has to wait for SourceInitialized because SetWindowPos needs the native
            // handle, and the handle only exists from that point. Before it,
            // WindowInteropHelper.Handle would be zero.
            windowToOpen.SourceInitialized += (o, args) =>
            {
                ApplyWindowPlacementStrategy(windowToOpen, this.applicationManager.AppMainWindow, this.ShowSettings.Bounds);
            };
             
            // The window events are subscribed before Show, so a Closing or Closed event that
            // happens during the first show is still handled.
            this.SubscribeToWindowEvents();

            windowToOpen.SourceInitialized += (o, args) =>
            {
                // The widget is marked for exclusion from screenshare, webcam and playback
                // capture. This needs the native handle, so it also waits for SourceInitialized.
                ServiceLocator<IContentShareWindowExclusionService>.Instance.SetExclusionFlags(
                    windowToOpen,
                    ContentShareExclusionFlags.Screenshare | ContentShareExclusionFlags.Webcam | ContentShareExclusionFlags.Playback);
            };

            // Show starts the load. The await below completes only after Loaded runs, and it waits
            // with no timeout.
            windowToOpen.Show();

            // This line runs after Show has returned, so the view model is marked as shown even
            // though Loaded may not have fired yet.
            widgetViewModel.IsWidgetWindowShown = true;

            return await loadedEvent.Task.ConfigureAwait(false);
        }

        /// <summary>
        ///     Forces widget to close itself
        /// </summary>
        /// <param name="raiseEvent">Set to <c>true</c> to raise closed event</param>
        private void ForceWidgetToClose(bool raiseEvent = false)
        {
            if (this.widgetWindow == null)
            {
                // Nothing to do
                return;
            }

            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                ForceWidgetToCloseInternal(raiseEvent);
            }
            else
            {
                // The close runs synchronously on the dispatcher, so the calling thread blocks
                // until it finishes.
                this.applicationManager.Dispatcher.Run(() => { ForceWidgetToCloseInternal(raiseEvent); });
            }
        }

        /// <summary>
        ///     Forces widget to close itself
        /// </summary>
        /// <param name="raiseEvent">Set to <c>true</c> to raise closed event</param>
        private async Task ForceWidgetToCloseAsync(bool raiseEvent = false)
        {
            // This check is made without the lock, and ForceWidgetToCloseInternal checks again
            // before it takes the lock.
            if (this.widgetWindow == null)
            {
                // Nothing to do
                return;
            }

            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                ForceWidgetToCloseInternal(raiseEvent);
            }
            else
            {
                await this.applicationManager.Dispatcher.RunAsync(() => { ForceWidgetToCloseInternal(raiseEvent); })
                          .ConfigureAwait(false);
            }
        }

        /// <summary>
        ///     Forces widget to close itself
        /// </summary>
        /// <param name="raiseEvent">Set to <c>true</c> to raise closed event</param>
        private void ForceWidgetToCloseInternal(bool raiseEvent = false)
        {
            if (this.widgetWindow == null)
            {
                // Nothing to do
                return;
            }

            lock (this.windowLocker)
            {
                // LastWidgetInfo is captured while the window still exists. It is marked closed
                // only after Close has returned.
                this.LastWidgetInfo = this.WidgetInfo;
                // The handlers are detached before Close, so OnWidgetWindowClosed does not run for
                // a forced close. Whether the closed event is raised here depends only on
                // raiseEvent.
                UnsubscribeFromWindowEvents();
                this.widgetWindow.Close();
                this.LastWidgetInfo.IsOpen = false;
                ResetWidgetState();

                if (raiseEvent)
                {
                    // The event is raised while windowLocker is still held, so subscribers run
                    // inside the lock.
                    FireClosedEvent(this.LastWidgetInfo);
                }
            }
        }

        /// <summary>
        ///     Closes widget window
        /// </summary>
        /// <returns>
        ///     The task that represents this asynchronous operation.
        ///     The value of the <see cref="SeldaNix.AppUI.DTOs.Widget.WidgetInfo" /> parameter contains widget info
        ///     that describes new widget state.
        /// </returns>
        private async Task<WidgetInfo> CloseWidgetInternalAsync()
        {
            WidgetWindow windowToClose;
            WidgetInfo widgetInfo;

            lock (this.windowLocker)
            {
                // The info snapshot is taken before the field is cleared, because WidgetInfo reads
                // from the current window.
                widgetInfo = this.WidgetInfo;

                windowToClose = this.widgetWindow;
                if (windowToClose != null && windowToClose.IsLoaded)
                {
                    // The window's own Closing and Closed handlers are detached, so this close
                    // does not also run OnWidgetWindowClosed and raise a second closed event.
                    this.IsWidgetClosing = true;
                    UnsubscribeFromWindowEvents();
                }
                // The field is cleared under the lock before Close is called, so callers on other
                // threads see the widget as gone right away.
                this.widgetWindow = null;
            }

            if (windowToClose == null)
            {
                // If there was no window to close, the closing flag is cleared here and null is
                // returned, which CloseAsync treats as a failure.
                this.IsWidgetClosing = false;
                return null;
            }

            var closedEvent = new TaskCompletionSource<WidgetInfo>();

            EventHandler closeHandler = null;
            // This handler runs once, removes itself, marks the snapshot as closed, stores a copy
            // of it in LastWidgetInfo and completes the awaited task.
            closeHandler = (sender, args) =>
            {
                if (windowToClose != null && closeHandler != null)
                {
                    windowToClose.Closed -= closeHandler;
                }
                if (widgetInfo == null)
                {
                    widgetInfo = new WidgetInfo();
                }

                widgetInfo.IsOpen = false;
                this.LastWidgetInfo = widgetInfo.DeepCopy();
                this.ResetWidgetState();

                closedEvent.SetResult(widgetInfo);
            };
            // The handler is attached before Close is called, so a Closed event that fires during
            // Close is not missed.
            windowToClose.Closed += closeHandler;
            windowToClose.Close();
            return await closedEvent.Task.ConfigureAwait(false);
        }

        /// <summary>
        ///     Creates new widget window
        /// </summary>
        /// <param name="settings">The window configuration data</param>
        /// <returns>
        ///     The new window object
        /// </returns>
        private WidgetWindow CreateWidgetWindow(ShowWidgetSettings settings)
        {
            // The view model is created before the window because the window takes it in its
            // constructor. Creating it also destroys any earlier view model first.
            this.widgetViewModel = CreateWidgetViewModel(settings);

            // The placement window is created far off screen at 1x1, is never activated and does
            // not show in the taskbar. It exists only to become the owner of the widget, so the
            // widget gets no taskbar button of its own and stays above its owner.
            var placementWindow = new Window
            {
                Top = int.MinValue,
                Left = int.MinValue,
                Width = 1,
                Height = 1,
                ShowActivated = false,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.Manual,
                WindowState = WindowState.Normal,
                WindowStyle = WindowStyle.ToolWindow
            };
            // The placement window must be shown before it is made the owner, because WPF will not
            // take a window that has never been shown as an Owner. It is hidden again once the
            // widget has it.
            placementWindow.Show();

            var widgetWindowPane = new WidgetWindow(this.widgetViewModel) { Owner = placementWindow };

            placementWindow.Hide();
            bool isPersonMoModeEnabledAndContentShared = this.weatherPersonModeManager.IsWeatherPersonModeEnabled &&
                                                 this.weatherPersonModeManager.IsContentSharingStarted;
            // When weather person mode is on and content sharing has started, this vertically
            // stacked mode is used in place of the view mode the caller asked for.
            this.widgetViewModel.ViewMode = isPersonMoModeEnabledAndContentShared ? WidgetViewMode.VerticallyStackedWeatherPersonMode : settings.ViewMode;
            // Weather person mode is turned off in the view model if any one of its three
            // conditions is false: the mode is enabled, the video effects are installed, and
            // content sharing has started.
            this.widgetViewModel.IsWeatherPersonModeDisabled = !this.weatherPersonModeManager.IsWeatherPersonModeEnabled ||
                                                          !this.weatherPersonModeManager.IsDalradexVideoEffectsInstalled ||
                                                          !this.weatherPersonModeManager.IsContentSharingStarted;

            this.widgetViewModel.ShowSignalStrengthIndicators = settings.ShowSignalStrengthIndicators;
            this.widgetViewModel.IsHintVisible = settings.IsHintVisible;

            return widgetWindowPane;
        }

        /// <summary>
        ///     Brings widget to front
        /// </summary>
        private void BringToFrontInternal()
        {
            // The loaded check is done under windowLocker, but the field is read again afterwards
            // without the lock.
            if (!GetIsWidgetOpenInternal())
            {
                return;
            }

            WindowUtilities.BringWindowToTop(widgetWindow);
        }

        #region Widget View Model Support

        /// <summary>
        ///     Creates widget view model and assigns its members to the passed object
        /// </summary>
        /// <param name="settings">The window configuration data</param>
        /// <returns>
        ///     The new view model object
        /// </returns>
        private WidgetViewModel CreateWidgetViewModel(ShowWidgetSettings settings)
        {
            // The earlier view model is unsubscribed and disposed before the new one is created,
            // so its events no longer reach this manager.
            DestroyWidgetViewModel();

            var viewModel = new WidgetViewModel(this.applicationManager, this.mediaClientLocator, this.weatherPersonModeManager, settings);
            viewModel.RestoreAppEvent += this.OnRestoreAppEvent;
            viewModel.AudioMuteEvent += this.OnAudioMuteEvent;
            viewModel.ConnectAudioEvent += this.OnConnectAudioEvent;
            viewModel.VideoMuteEvent += this.OnVideoMuteEvent;
            viewModel.StopPresentationEvent += this.OnStopPresentationEvent;
            viewModel.ShowLocalStatsEvent += this.OnShowLocalStatsEvent;
            return viewModel;
        }

        /// <summary>
        ///     Destroys widget view model
        /// </summary>
        private void DestroyWidgetViewModel()
        {
            if (this.widgetViewModel == null)
            {
                return;
            }

            this.widgetViewModel.RestoreAppEvent -= this.OnRestoreAppEvent;
            this.widgetViewModel.AudioMuteEvent -= this.OnAudioMuteEvent;
            this.widgetViewModel.ConnectAudioEvent -= this.OnConnectAudioEvent;
            this.widgetViewModel.VideoMuteEvent -= this.OnVideoMuteEvent;
            this.widgetViewModel.StopPresentationEvent -= this.OnStopPresentationEvent;
            this.widgetViewModel.Dispose();
            this.widgetViewModel = null;
        }

        #endregion

        #region Widget Events

        /// <summary>
        ///     Fires <see cref="IWidgetWindowManager.WidgetOpenedEvent" /> event
        /// </summary>
        /// <param name="info">The widget info</param>
        private void FireOpenedEvent(WidgetInfo info)
        {
            // Subscribers get a deep copy of the info, together with the current UserData.
            WidgetOpenedEvent?.Invoke(this, new WidgetOpenedEventArgs { Info = info?.DeepCopy(), UserData = this.UserData });
        }

        /// <summary>
        ///     Fires <see cref="IWidgetWindowManager.WidgetClosedEvent" /> event
        /// </summary>
        /// <param name="info">The widget info</param>
        private void FireClosedEvent(WidgetInfo info)
        {
            WidgetClosedEvent?.Invoke(this, new WidgetClosedEventArgs { Info = info?.DeepCopy(), UserData = this.UserData });
        }

        /// <summary>
        ///     Fires <see cref="IWidgetWindowManager.WidgetLayoutChangedEvent" /> event
        /// </summary>
        /// <param name="remoteLayoutDetails">The widget remote layout details</param>
        private void FireLayoutUpdatedEvent(WidgetRemoteLayoutDetails remoteLayoutDetails)
        {
            if (WidgetLayoutChangedEvent == null)
            {
                return;
            }

            // Subscribers are called on a thread-pool thread, so the dispatcher and the timer
            // never wait on them. The order of these events is not guaranteed.
            Task.Run(() => { WidgetLayoutChangedEvent?.Invoke(this, new WidgetLayoutChangedEventArgs(remoteLayoutDetails)); });
        }

        /// <summary>
        ///     Fires <see cref="IWidgetWindowManager.AudioMuteEvent" /> event
        /// </summary>
        /// <param name="e">The widget audio event args</param>
        private void FireAudioMuteEvent(WidgetAudioMuteEventArgs e)
        {
            // Fresh event args are built, and a null source counts as not muted.
            AudioMuteEvent?.Invoke(this, new WidgetAudioMuteEventArgs { IsMuted = e?.IsMuted ?? false });
        }

        /// <summary>
        ///     Fires <see cref="IWidgetWindowManager.ConnectAudioEvent" /> event
        /// </summary>
        /// <param name="e">The widget audio event args</param>
        private void OnConnectAudioEvent(object sender, EventArgs e)
        {
            // The main window is restored before the connect audio event is passed on. If no
            // window manager was supplied, the restore is skipped.
            windowManager?.Restore();
            ConnectAudioEvent?.Invoke(this, e);
        }

        /// <summary>
        ///     Fires <see cref="IWidgetWindowManager.VideoMuteEvent" /> event
        /// </summary>
        /// <param name="e">The widget audio event args</param>
        private void FireVideoMuteEvent(WidgetVideoMuteEventArgs e)
        {
            VideoMuteEvent?.Invoke(this, new WidgetVideoMuteEventArgs { IsMuted = e?.IsMuted ?? false });
        }

        /// <summary>
        ///     Fires <see cref="IWidgetWindowManager.StopPresentationEvent" /> event
        /// </summary>
        /// <param name="e">The widget stop presentation event args</param>
        private void FireStopPresentationEvent(WidgetStopPresentationEventArgs e)
        {
            StopPresentationEvent?.Invoke(this, e);
        }

        /// <summary>
        ///     Fires <see cref="IWidgetWindowManager.ShowLocalStatsEvent" /> event
        /// </summary>
        /// <param name="e">The widget audio event args</param>
        private void FireShowLocalStatsEvent(EventArgs e)
        {
            ShowLocalStatsEvent?.Invoke(this, e);
        }

        #endregion
    }
}
