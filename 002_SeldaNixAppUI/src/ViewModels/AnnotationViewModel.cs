/*
 * Backs an annotation window that shows a page from a location and can ask listeners to start or
 * stop sharing that window. The constructor takes the show settings, copies them with defaults
 * filled in, and sets the window flags, title and, when a location is given, the bound Source.
 * Later state updates pass through a copy that fills in a default location before Source is set on
 * a pool thread. Start and stop requests go out through ContentShareCommandEvent. A start request
 * reads the handle of the attached AnnotationWindow, so that window must be set first.
 */
using SeldaNix.AppUI.DTOs.Annotation;
using SeldaNix.AppUI.DTOs.TeleHealth;
using SeldaNix.AppUI.Events.TeleHealth;
using SeldaNix.AppUI.Interfaces.Annotation;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.MediaClient.WPF.Commands;
using Prism.Mvvm;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SeldaNix.AppUI.ViewModels
{
    public sealed class AnnotationViewModel : BindableBase, IDisposable
    {
        private string title;
        private bool showInTaskbar;
        private bool showActivated;
        private string source;
        private DelegateCommand closingCommand;
        private ShowAnnotationSettings showAnnotationSettings;
        private IAnnotationWindow annotationWindow;
        private AnnotationState annotationState;
        public AnnotationViewModel(ShowAnnotationSettings showAnnotationSettings)
        {
            if (showAnnotationSettings == null)
                throw new ArgumentNullException(nameof(ShowAnnotationSettings), $"Show annotation settings argument is required!");

            // The stored settings are a normalized deep copy, but the reads below use the
            // parameter, which shadows the field, so they still guard against null window
            // settings.
            this.showAnnotationSettings = showAnnotationSettings;

            NormalizeShowAnnotationSettings();

            ShowInTaskbar = showAnnotationSettings.AnnotationWindowSettings?.ShowInTaskbar ?? false;
            ShowActivated = showAnnotationSettings.AnnotationWindowSettings?.ShowActivated ?? false;
            Title = showAnnotationSettings.AnnotationWindowSettings?.Title ?? string.Empty;

            // If the location is null or empty, annotationState stays null and Source stays unset
            // until UpdateStateAsync supplies a state.
            if (showAnnotationSettings.AnnotationState != null && 
                !string.IsNullOrEmpty(showAnnotationSettings.AnnotationState.Location))
            {
                annotationState = showAnnotationSettings.AnnotationState;
                UpdateAnnotationState();
            }
        }

        public event EventHandler<ContentShareCommandEventArgs> ContentShareCommandEvent;

        #region Commands

        /// <summary>
        /// The command is created on first read and then reused; running it only raises a Stop
        /// request.
        /// </summary>
        public ICommand ClosingCommand => closingCommand ??= new DelegateCommand(OnClosingCommand);

        private void OnClosingCommand()
        {
            StopContentSharing();
        }
        #endregion

        #region Properties

        public string Source
        {
            get { return source; }
            set { SetProperty(ref source, value); }
        }

        public bool ShowInTaskbar
        {
            get { return showInTaskbar; }
            set { SetProperty(ref showInTaskbar, value); }
        }

        public bool ShowActivated
        {
            get { return showActivated; }
            set { SetProperty(ref showActivated, value); }
        }

        public IAnnotationWindow AnnotationWindow
        {
            get { return annotationWindow; }
            set { SetProperty(ref annotationWindow, value); }
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Needs AnnotationWindow to be set, because building the settings reads its Handle.
        /// </summary>
        public void RequestStartContentShareSettings()
        {
            var contentShareSettings = GetContentShareSettings();

            FireStartContentShareCommandEvent(contentShareSettings);
        }

        /// <summary>
        /// The caller's state is deep-copied, not kept. An empty location becomes "about:blank".
        /// The copy becomes the current state before Source changes on a pool thread, so
        /// PropertyChanged for Source is raised off the calling thread.
        /// </summary>
        public async Task UpdateStateAsync(AnnotationState newAnnotationState)
        {
            if (newAnnotationState == null)
                throw new ArgumentNullException(nameof(newAnnotationState));

            NormalizeAnnotationState(newAnnotationState);

            await Task.Run(UpdateAnnotationState).ConfigureAwait(false);
        }

        #endregion

        #region InternalMethods
        /// <summary>
        /// Forwards to the attached window. If AnnotationWindow is null, the call throws
        /// NullReferenceException.
        /// </summary>
        internal void Clear()
        {
            AnnotationWindow.Clear();
        }

        internal void StopContentSharing()
        {
            FireStopContentShareCommandEvent();
        }
        #endregion

        #region PrivateMethods

        private void FireStopContentShareCommandEvent()
        {
            // With no subscribers, nothing is queued.
            if (ContentShareCommandEvent == null)
                return;

            // Handlers run on a pool thread in a task that is not awaited. The caller returns
            // before they finish, and it never sees their exceptions.
            Task.Run(() => ContentShareCommandEvent?.Invoke(this, new ContentShareCommandEventArgs
            {
                ContentShareCommandType = ContentShareCommandType.Stop
            }));
        }

        private void FireStartContentShareCommandEvent(ContentShareSettings contentShareSettings)
        {
            // The subscriber check comes first. With no handlers, a null settings argument returns
            // quietly instead of throwing.
            if (ContentShareCommandEvent == null)
                return;

            if (contentShareSettings == null)
                throw new ArgumentNullException(nameof(contentShareSettings));

            Task.Run(() => ContentShareCommandEvent?.Invoke(this, new ContentShareCommandEventArgs
            {
                ContentShareCommandType = ContentShareCommandType.Start,
                ContentShareSettings = contentShareSettings
            }));
        }

        private void UpdateAnnotationState()
        {
            Source = annotationState.Location;
        }

        private ContentShareSettings GetContentShareSettings()
        {
            var hwnd = AnnotationWindow.Handle;

            // The share type asks for window and audio, yet EnableAudioSharing is false. Both
            // values are passed as they stand.
            var contentShareSettings = new ContentShareSettings
            {
                ShareType = MediaClient.DTOs.ContentShareType.WindowAndAudio,
                MonitorDeviceName = GetMonitorDeviceName(hwnd),
                AppSharing = GetApplicationSharingSettings(),
                WinSharing = GetWindowSharingSettings(hwnd),
                EnableAudioSharing = false
            };

            return contentShareSettings;
        }

        private WindowSharingSettings GetWindowSharingSettings(IntPtr hwnd)
        {
            return new WindowSharingSettings
            {
                WindowHandle = (ulong)hwnd,
                WindowTitle = Title,
                ExcludeTitleBarFromCapture = true
            };
        }

        private ApplicationSharingSettings GetApplicationSharingSettings()
        {
            // The process name and id come from the running application.
            var process = Process.GetCurrentProcess();

            return new ApplicationSharingSettings
            {
                AppId = process.Id,
                ApplicationName = process.ProcessName
            };
        }

        private string GetMonitorDeviceName(IntPtr hwnd)
        {
            // This is the Win32 MONITOR_DEFAULTTONEAREST flag. It picks the monitor closest to the
            // window even when the window lies on no monitor.
            const uint MONITOR_DEFAULTTONEAREST = 2u;

            // When no monitor is returned, the name falls back to an empty string rather than
            // null.
            return MonitorUtilities.GetMonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST)?.DeviceName ?? string.Empty;
        }

        private void NormalizeAnnotationState(AnnotationState newAnnotationState)
        {
            var normalizedState = newAnnotationState.DeepCopy();
            if (string.IsNullOrEmpty(normalizedState.Location))
                normalizedState.Location = "about:blank";

            annotationState = normalizedState;
        }

        private void NormalizeShowAnnotationSettings()
        {
            // Works on a deep copy so the caller's settings object is never changed. A missing
            // state gets an empty location, and missing window settings get a default instance.
            var normalizedSettings = showAnnotationSettings.DeepCopy();
            if (normalizedSettings.AnnotationState == null)
                normalizedSettings.AnnotationState = new(string.Empty);

            if (normalizedSettings.AnnotationWindowSettings == null)
                normalizedSettings.AnnotationWindowSettings = new();

            showAnnotationSettings = normalizedSettings;
        }
        #endregion

        #region DisposeImplementation

        // To detect redundant calls
        private bool disposedValue = false;

        /// <summary>
        /// Only records that disposal ran, so a repeat call or the finalizer returns at once. No
        /// resources are released here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposedValue)
                return;

            try
            {
            }
            finally
            {
                disposedValue = true;
            }
        }

        /// <summary>
        /// The finalizer runs this only if Dispose was never called.
        /// </summary>
        ~AnnotationViewModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);

            // After an explicit Dispose the finalizer is skipped.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
