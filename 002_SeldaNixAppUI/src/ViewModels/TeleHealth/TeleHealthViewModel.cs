using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

using SeldaNix.AppUI.DTOs.TeleHealth;

using Newtonsoft.Json.Linq;

using SeldaNix.AppUI.Interfaces.TeleHealth;

using Prism.Commands;
using Prism.Mvvm;
using SeldaNix.AppUI.Events.TeleHealth;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Utilities;

using System.Threading.Tasks;
using System.Diagnostics;

namespace SeldaNix.AppUI.ViewModels.TeleHealth
{
   /// <summary>
   /// The TeleHealthViewModel (ViewModel) is the part of the TeleHealthView (View) that is data-specific. It’s where your window’s data items, 
   /// commands and state information is defined. Bindings on the TeleHealthView bind to properties on the TeleHealthViewModel.
   /// </summary>
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Will refactor later")]
   public sealed class TeleHealthViewModel : BindableBase, IDisposable
   {
      #region Member Variables

      /// <summary>
      /// This is the flag used to get the monitor nearest to the window.
      /// </summary>
      private const uint MonitorDefaultToNearest = 2u;

      /// <summary>
      /// This is the settings used to show the TeleHealth window.
      /// </summary>
      private ShowTeleHealthSettings showTeleHealthSettings;

      /// <summary>
      /// This is the window title (shown in the caption bar).
      /// </summary>
      private string title;

      /// <summary>
      /// This is the current TeleHealth state (address).
      /// </summary>
      private TeleHealthState teleHealthState;

      /// <summary>
      /// This is the view Window used as a data source here.
      /// </summary>
      private ITeleHealthWindow teleHealthWindow;

      /// <summary>
      /// This is the TeleHealth sharing state.
      /// </summary>
      private TeleHealthSharingState teleHealthSharingState;

      /// <summary>
      /// This variable indicates if the TeleHealth window is used for content sharing.
      /// </summary>
      private bool isSharingThisWindow;

      /// <summary>
      /// This variable indicates if the TeleHealth window is allowed for content sharing.
      /// </summary>
      private bool isSharingAllowed;

      /// <summary>
      /// This variable indicates if the window shows in the Windows taskbar.
      /// </summary>
      private bool showInTaskbar;

      /// <summary>
      /// This variable indicates if the TeleHealth 'window' shows activated.
      /// </summary>
      private bool showActivated;

      /// <summary>
      /// This is the text for the Start Sharing button.
      /// </summary>
      private string startSharingButtonText;

      /// <summary>
      /// This holds the web view to navigate to the TeleHealth 'address'.
      /// </summary>
      private WebViewViewModel webView = new WebViewViewModel();

      /// <summary>
      /// To detect redundant calls.
      /// </summary>
      private bool disposedValue = false;

      /// <summary>
      /// This is the command for the content rendered event raised on the TeleHealth window.
      /// </summary>
      private DelegateCommand contentRenderedCommand;

      /// <summary>
      /// This is the command for the content share button on the TeleHealth window.
      /// </summary>
      private DelegateCommand contentShareCommand;

      #endregion

      #region Constructor and Destructor

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="showTeleHealthSettings">The settings used to show the TeleHealth window.</param>
      /// <param name="vdiMode">Are we running in VDI mode?</param>
      public TeleHealthViewModel(ShowTeleHealthSettings showTeleHealthSettings, bool vdiMode)
      {
         this.showTeleHealthSettings = showTeleHealthSettings ?? throw new ArgumentNullException(nameof(ShowTeleHealthSettings), "Show tele health settings argument is required!");

         NormalizeShowTeleHealthSettings();

         // Initialize with the initial setting.
         TeleHealthSharingState = this.showTeleHealthSettings.TeleHealthSharingState;
         // After normalization TeleHealthSharingState is never null, so it can be read without a
         // null check.
         IsSharingAllowed = this.showTeleHealthSettings.TeleHealthSharingState.IsSharingAllowed;

         // Initialize with the initial window settings.
         ShowInTaskbar = showTeleHealthSettings.TeleHealthWindowSettings?.ShowInTaskbar ?? false;
         ShowActivated = showTeleHealthSettings.TeleHealthWindowSettings?.ShowActivated ?? false;
         Title = showTeleHealthSettings.TeleHealthWindowSettings?.Title ?? string.Empty;

         // Initialize the TeleHealth state (address) for the web view.
         if (showTeleHealthSettings.TeleHealthState != null && !string.IsNullOrEmpty(showTeleHealthSettings.TeleHealthState.Location))
         {
            // The state is kept only when it has a location. Otherwise teleHealthState stays null
            // until the first UpdateStateAsync.
            this.teleHealthState = showTeleHealthSettings.TeleHealthState;
         }

         // VDI mode uses its own resource text for the Start Sharing button.
         StartSharingButtonText = vdiMode ? Properties.Resources.TeleHealthWindow_StartSharingButtonText_VDI : Properties.Resources.TeleHealthWindow_StartSharingButtonText;
      }

      /// <summary>
      /// Does the actual work for Disposing of this class.
      /// </summary>
      /// <param name="disposing">True, if called from Dispose; otherwise, false.</param>
      private void Dispose(bool disposing)
      {
         // A second Dispose, or the finalizer running after Dispose, does nothing.
         if (disposedValue)
         {
            return;
         }

         try
         {
         }
         finally
         {
            disposedValue = true;
         }
      }

      /// <summary>
      /// This is the destructor which calls Dispose.
      /// </summary>
      [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "We really want this to execute here.")]
      ~TeleHealthViewModel()
      {
         // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
         Dispose(false);
      }

      /// <summary>
      /// This is the main Dispose such that we do not have to remember what to call to cleanup.
      /// </summary>
      public void Dispose()
      {
         // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
         Dispose(true);

         // After an explicit Dispose, the finalizer no longer needs to run.
         GC.SuppressFinalize(this);
      }

      #endregion

      #region Events

      /// <summary>
      /// This is an event to start/stop Content Sharing.
      /// </summary>
      public event EventHandler<ContentShareCommandEventArgs> ContentShareCommandEvent;

      #endregion

      #region Helpers

      /// <summary>
      /// Post message with JSON "Data" from the TeleHealth State.
      /// </summary>
      private void PostMessage()
      {
         if (teleHealthState?.Data is not null)
         {
            if (!string.IsNullOrEmpty(teleHealthState.Data?.ToString()))
            {
               // JObject.ToString() yields JSON text, which is inserted as a JavaScript object
               // literal. The '*' target origin lets any page origin receive the message.
               string postMessage = string.Format(@"window.postMessage({0}, '*')", teleHealthState.Data.ToString());
               this.webView?.WebView?.Controller?.ExecuteScript(postMessage);
            }
         }
      }

      #endregion

      #region View Model

      /// <summary>
      /// This property indicates if the window shows in the Windows taskbar.
      /// </summary>
      public bool ShowInTaskbar
      {
         get { return this.showInTaskbar; }
         set { SetProperty<bool>(ref this.showInTaskbar, value, nameof(ShowInTaskbar)); }
      }

      /// <summary>
      /// This property indicates if the window shows activated.
      /// </summary>
      public bool ShowActivated
      {
         get { return this.showActivated; }
         set { SetProperty<bool>(ref this.showActivated, value, nameof(ShowActivated)); }
      }

      /// <summary>
      /// This property indicates if content sharing is allowed.
      /// </summary>
      public bool IsSharingAllowed
      {
         get { return this.isSharingAllowed; }
         set { SetProperty<bool>(ref this.isSharingAllowed, value, nameof(IsSharingAllowed)); }
      }

      /// <summary>
      /// This property holds the TeleHealth window.
      /// </summary>
      public ITeleHealthWindow TeleHealthWindow
      {
         get { return this.teleHealthWindow; }
         set { SetProperty<ITeleHealthWindow>(ref this.teleHealthWindow, value, nameof(TeleHealthWindow)); }
      }

      /// <summary>
      /// This property holds the title of the window. This title will be shown in the caption bar.
      /// </summary>
      public string Title
      {
         get { return this.title; }
         set { SetProperty<string>(ref this.title, value, nameof(Title)); }
      }

      /// <summary>
      /// This property holds the Start Sharing button text.
      /// </summary>
      public string StartSharingButtonText
      {
         get { return this.startSharingButtonText; }
         set { SetProperty<string>(ref this.startSharingButtonText, value, nameof(StartSharingButtonText)); }
      }

      /// <summary>
      /// This property indicates if this window is sharing window content.
      /// </summary>
      public bool IsSharingThisWindow
      {
         get { return this.isSharingThisWindow; }
         set { SetProperty<bool>(ref this.isSharingThisWindow, value, nameof(IsSharingThisWindow)); }
      }

      /// <summary>
      /// This property holds the current TeleHealth sharing state.
      /// </summary>
      public TeleHealthSharingState TeleHealthSharingState
      {
         get { return this.teleHealthSharingState; }
         set { SetProperty<TeleHealthSharingState>(ref this.teleHealthSharingState, value, nameof(TeleHealthSharingState)); }
      }

      /// <summary>
      /// This property holds the WebView; otherwise, the HybridWebView (WebView) will not load.
      /// </summary>
      public WebViewViewModel WebView
      {
         get { return this.webView; }
         set { SetProperty<WebViewViewModel>(ref this.webView, value, nameof(WebView)); }
      }

      #endregion

      #region Command Method

      /// <summary>
      /// This property holds the command received when the content is rendered.
      /// </summary>
      public ICommand ContentRenderedCommand
      {
         get
         {
            if (this.contentRenderedCommand is null)
            {
               // The command is created once and the same instance is returned on every get, so
               // the binding always holds one command.
               this.contentRenderedCommand = new DelegateCommand(this.OnContentRenderedCommand);
            }

            return this.contentRenderedCommand;
         }
      }

      /// <summary>
      /// This method is the handler for the command fired when the content is rendered.
      /// </summary>
      private void OnContentRenderedCommand()
      {
         // The first navigation uses the constructor's settings and falls back to "about:blank"
         // when their location is empty.
         string location = GetInitialNavigationLocation();
         NavigateToLocation(location);
      }

      /// <summary>
      /// This property holds the command for the content share button.
      /// </summary>
      public ICommand ContentShareCommand
      {
         get
         {
            if (this.contentShareCommand is null)
            {
               // The command is created once and the same instance is returned on every get, so
               // the binding always holds one command.
               this.contentShareCommand = new DelegateCommand(this.OnContentShareCommand);
            }

            return this.contentShareCommand;
         }
      }

      /// <summary>
      /// This method is the handler for the command fired when the content share button is clicked.
      /// </summary>
      private void OnContentShareCommand()
      {
         // The button toggles sharing. Stopping needs no confirmation, but starting happens only
         // when the user confirms. TeleHealthWindow must already be assigned, since it is
         // dereferenced here.
         if (IsSharingThisWindow)
         {
            StopContentSharing();
         }
         else if (TeleHealthWindow.ShowStartSharingConfirmation())
         {
            RequestStartContentShareSettings();
         }
      }

      #endregion

      #region Service Request

      /// <summary>
      /// This method requests the start of content sharing.
      /// </summary>
      public void RequestStartContentShareSettings()
      {
         // This method determine the settings to share the content of this window.
         ContentShareSettings contentShareSettings = GetContentShareSettings();

         // This method initiates the request to start sharing the content of this window.
         FireStartContentShareCommandEvent(contentShareSettings);
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// This method updates the current TeleHealth state.
      /// </summary>
      /// <param name="newTeleHealthState">Current TeleHealth state.</param>
      public async Task UpdateStateAsync(TeleHealthState newTeleHealthState)
      {
         // A null state is rejected before any work is queued.
         if (newTeleHealthState == null)
         {
            throw new ArgumentNullException(nameof(newTeleHealthState));
         }

         NormalizeTeleHealthState(newTeleHealthState);
         // NormalizeTeleHealthState must run first, because it replaces teleHealthState before the
         // background task reads it. Until the first update, teleHealthState is null unless the
         // constructor set it from a non-empty location. The task runs on a thread-pool thread,
         // and the await does not return to the caller's context.
         await Task.Run(UpdateTeleHealthState).ConfigureAwait(false);
      }

      /// <summary>
      /// This method updates the current TeleHealth sharing state.
      /// </summary>
      /// <param name="newTeleHealthSharingState">The current TeleHealth Sharing state.</param>
      public void UpdateSharingState(TeleHealthSharingState newTeleHealthSharingState)
      {
         // A null sharing state is rejected before any property changes.
         if (newTeleHealthSharingState == null)
         {
            throw new ArgumentNullException(nameof(newTeleHealthSharingState));
         }

         // Make a copy; otherwise, the "local" changes are wrong.
         TeleHealthSharingState = newTeleHealthSharingState.DeepCopy();
         IsSharingAllowed = TeleHealthSharingState.IsSharingAllowed;
         // This must follow the assignment above, because the check reads the
         // TeleHealthSharingState that was just set. It is true only when the share type is Window
         // and the shared handle is this window.
         IsSharingThisWindow = CheckIfSharingThisWindow();
      }

      #endregion

      #region Normalize

      /// <summary>
      /// This method normalizes the tele health state with default values.
      /// </summary>
      /// <param name="newTeleHealthState">The tele health state.</param>
      private void NormalizeTeleHealthState(TeleHealthState newTeleHealthState)
      {
         // A copy is normalized, so filling in defaults never changes the caller's object.
         TeleHealthState newState = newTeleHealthState.DeepCopy();

         if (string.IsNullOrEmpty(newState.Location))
         {
            // An empty location falls back to a blank page, so navigation always gets a valid
            // address.
            newState.Location = "about:blank";
         }

         if (newState.Data is null)
         {
            newState.Data = new JObject();
         }

         teleHealthState = newState;
      }

      /// <summary>
      /// This method normalizes the show tele health settings with default values.
      /// </summary>
      private void NormalizeShowTeleHealthSettings()
      {
         // A copy is normalized, so the defaults never change the settings object passed to the
         // constructor.
         ShowTeleHealthSettings newSettings = showTeleHealthSettings.DeepCopy();

         if (newSettings.TeleHealthSharingState is null)
         {
            newSettings.TeleHealthSharingState = new TeleHealthSharingState();
         }

         if (newSettings.TeleHealthState is null)
         {
            // The empty location makes GetInitialNavigationLocation fall back to "about:blank".
            newSettings.TeleHealthState = new TeleHealthState(string.Empty, new JObject());
         }

         if (newSettings.TeleHealthWindowSettings is null)
         {
            newSettings.TeleHealthWindowSettings = new DTOs.TeleHealth.TeleHealthWindowSettings();
         }

         showTeleHealthSettings = newSettings;
      }

      #endregion

      #region Content Sharing

      /// <summary>
      /// This method is called to Navigate to the specified local path.
      /// </summary>
      /// <param name="location">The local path to navigate to.</param>
      private void NavigateToLocation(string location)
      {
         // If the web view or its controller is not yet available, the navigation is skipped
         // without error.
         this.webView?.WebView?.Controller?.Navigate(location);
      }

      /// <summary>
      /// This method gets the initial navigation location.
      /// </summary>
      /// <returns>The initial navigation location.</returns>
      private string GetInitialNavigationLocation()
      {
         if (string.IsNullOrEmpty(showTeleHealthSettings?.TeleHealthState?.Location))
         {
            return "about:blank";
         }

         return showTeleHealthSettings?.TeleHealthState?.Location;
      }

      /// <summary>
      /// This method gets the updated navigation location.
      /// </summary>
      /// <returns>The updated navigation location.</returns>
      private string GetUpdatedNavigationLocation()
      {
         // This uses the same fallback that NormalizeTeleHealthState applies to an empty location.
         if (string.IsNullOrEmpty(teleHealthState.Location))
         {
            return "about:blank";
         }

         return teleHealthState.Location;
      }

      /// <summary>
      /// This method updates the current TeleHealth state (sends a message) or navigates to a new location.
      /// </summary>
      private void UpdateTeleHealthState()
      {
         // A state with no data navigates, and a state with data only posts a message while its
         // Location is ignored. For example, Data {} with Location "x" navigates to "x", but Data
         // {"a":1} posts window.postMessage({"a":1}, '*'). NormalizeTeleHealthState turns null
         // data into an empty JObject, so that case also navigates.
         if (teleHealthState.Data is null || teleHealthState.Data.Count == 0)
         {
            NavigateToLocation(GetUpdatedNavigationLocation());
         }
         else
         {
            PostMessage();
         }
      }

      /// <summary>
      /// This method checks whether or not this tele health window is sharing window content.
      /// </summary>
      /// <returns>True if sharing window content; otherwise, false.</returns>
      private bool CheckIfSharingThisWindow()
      {
         return IsWindowContentShareType() &&
                 IsSharedWindowHandleThisWindow();
      }

      /// <summary>
      /// This method checks if the shared window handle is this window.
      /// </summary>
      /// <returns>True, if this window is the shared window; otherwise, false.</returns>
      private bool IsSharedWindowHandleThisWindow()
      {
         // Without window sharing settings, no handle can match this window.
         if (TeleHealthSharingState?.ContentShareSettings?.WinSharing == null)
         {
            return false;
         }

         // The handle is compared with the same (ulong) cast used in GetWindowSharingSettings, so
         // a sharing state that echoes back this window's start request matches here.
         return TeleHealthSharingState.ContentShareSettings.WinSharing.WindowHandle == (ulong)TeleHealthWindow.Handle;
      }

      /// <summary>
      /// This method checks if the content share type is Window.
      /// </summary>
      /// <returns>True, if the content share is Window; otherwise, false.</returns>
      private bool IsWindowContentShareType()
      {
         // Without content share settings, the share type cannot be Window.
         if (TeleHealthSharingState?.ContentShareSettings == null)
         {
            return false;
         }

         return TeleHealthSharingState.ContentShareSettings.ShareType == MediaClient.DTOs.ContentShareType.Window;
      }

      /// <summary>
      /// This method checks if the content share state is sending.
      /// </summary>
      /// <returns>True, if the content share state is sending; otherwise, false.</returns>
      private bool IsContentShareStateSending()
      {
         if (TeleHealthSharingState == null)
         {
            return false;
         }

         return TeleHealthSharingState.ContentShareState == MediaClient.DTOs.ContentShareState.Sending;
      }

      /// <summary>
      /// This method creates a content share settings to share this window.
      /// </summary>
      /// <returns>The content share settings to share this window.</returns>
      private ContentShareSettings GetContentShareSettings()
      {
         // TeleHealthWindow must be assigned before sharing starts. The same handle feeds both the
         // monitor lookup and the window sharing settings.
         IntPtr hwnd = TeleHealthWindow.Handle;

         // The settings describe only this window, on the monitor it currently occupies, with
         // audio sharing turned off.
         return new ContentShareSettings()
         {
            ShareType = MediaClient.DTOs.ContentShareType.Window,
            MonitorDeviceName = GetMonitorDeviceName(hwnd),
            AppSharing = GetApplicationSharingSettings(),
            WinSharing = GetWindowSharingSettings(hwnd),
            EnableAudioSharing = false
         };
      }

      /// <summary>
      /// This method creates a window sharing settings for the window sharing.
      /// </summary>
      /// <param name="hwnd">The window handle.</param>
      /// <returns>The window sharing settings.</returns>
      private WindowSharingSettings GetWindowSharingSettings(IntPtr hwnd)
      {
         // The current Title becomes the shared window's title, and the caption bar is left out of
         // the capture.
         return new WindowSharingSettings()
         {
            WindowHandle = (UInt64)hwnd,
            WindowTitle = Title,
            ExcludeTitleBarFromCapture = true
         };
      }

      /// <summary>
      /// This method creates the application sharing settings.
      /// </summary>
      /// <returns>The application sharing settings.</returns>
      private ApplicationSharingSettings GetApplicationSharingSettings()
      {
         // The start request names the current process as the sharing application.
         Process process = Process.GetCurrentProcess();

         return new ApplicationSharingSettings()
         {
            AppId = process.Id,
            ApplicationName = process.ProcessName
         };
      }

      /// <summary>
      /// This method gets the monitor device name from the window.
      /// </summary>
      /// <param name="hwnd">The window handle.</param>
      /// <returns>The monitor device name for the window.</returns>
      private string GetMonitorDeviceName(IntPtr hwnd)
      {
         // MonitorDefaultToNearest asks for the monitor nearest the window. If no monitor comes
         // back, the device name is an empty string.
         var monitor = MonitorUtilities.GetMonitorFromWindow(hwnd, MonitorDefaultToNearest);

         return monitor?.DeviceName ?? string.Empty;
      }

      /// <summary>
      /// This method fires a request to stop the content sharing.
      /// </summary>
      private void StopContentSharing()
      {
         FireStopContentShareCommandEvent();
      }

      /// <summary>
      /// This method raises an event to request start of content sharing.
      /// </summary>
      /// <param name="contentShareSettings">The content share settings.</param>
      private void FireStartContentShareCommandEvent(ContentShareSettings contentShareSettings)
      {
         // With no subscriber the request is dropped silently, even before the settings are
         // validated.
         if (ContentShareCommandEvent is null)
         {
            return;
         }

         // Missing content share settings is invalid.
         if (contentShareSettings is null)
         {
            throw new ArgumentNullException(nameof(contentShareSettings));
         }

         // The event is raised on a thread-pool thread, so handlers run off the UI thread. Because
         // the task is discarded, their exceptions never reach this caller.
         _ = Task.Run(() =>
          {
             // The subscriber list is checked again, because handlers can unsubscribe between the
             // check above and the time this task runs.
             ContentShareCommandEvent?.Invoke(this, new ContentShareCommandEventArgs()
             {
                ContentShareCommandType = ContentShareCommandType.Start,
                ContentShareSettings    = contentShareSettings
             });
          });
      }

      /// <summary>
      /// This method raises an event to request stop of content sharing.
      /// </summary>
      private void FireStopContentShareCommandEvent()
      {
         if (ContentShareCommandEvent is null)
         {
            return;
         }

         // This is the same fire-and-forget pattern as the start request. It carries no settings,
         // only the Stop command type.
         _ = Task.Run(() =>
          {
             ContentShareCommandEvent?.Invoke(this, new ContentShareCommandEventArgs()
             {
                ContentShareCommandType = ContentShareCommandType.Stop
             });
          });
      }

      #endregion
   }
}
