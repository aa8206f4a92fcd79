/*
 * Hosts a remote desktop controller view in the shell window's title overlay and passes the view
 * model's events on to this manager's subscribers. LoadAsync builds the view model and view on the
 * window's dispatcher. It then waits until the view loads, Unload is called or the timeout passes,
 * whichever comes first. A cancellation source with a registered callback carries the timeout, and
 * Cleanup disposes both once that race is decided. The view model's events are hooked when it is
 * created and unhooked on unload, and each is re-raised with this manager as sender.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.Shell.Interfaces;
using SeldaNix.AppUI.ViewModels;
using SeldaNix.AppUI.Views;

namespace SeldaNix.AppUI.Managers.Collaboration
{
    public sealed class RdcControllerViewManager : IDisposable
    {
        private readonly IShellWindowManager windowManager;
        private RemoteDesktopControllerView remoteDesktopControllerView;
        private RemoteDesktopControllerViewModel controllerViewModel;
        /// <summary>
        /// Completed once per load by whichever of Loaded, the timeout or Unload comes first;
        /// TrySetResult makes later attempts no-ops.
        /// </summary>
        private TaskCompletionSource<bool> loadedTaskCompletionSource;

        /// <summary>
        /// The source and its registration exist only while a load is waiting; Cleanup disposes and
        /// resets them.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private CancellationTokenRegistration cancellationTokenRegistration;

        public event EventHandler<ViewportEventArgs> SmartSizingEvent;

        public event EventHandler<MeetingControlsEventArgs> MeetingControlsEvent;

        public event EventHandler StopDesktopControlEvent;

        public event EventHandler UnloadedEvent;

        /// <summary>
        /// Throws ArgumentNullException when no window manager is given.
        /// </summary>
        public RdcControllerViewManager(IShellWindowManager windowManager)
        {
            if (windowManager == null)
            {
                throw new ArgumentNullException(nameof(windowManager), $"Window manager argument is required!");
            }

            this.windowManager = windowManager;
        }

        #region IDisposable
        private bool disposedValue = false;
        /// <summary>
        /// Runs Unload and then Cleanup once; later calls return at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposedValue)
            {
                return;
            }

            if (disposing)
            {
                this.Unload();
                this.Cleanup();
            }

            disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Throws if a view is still present. Returns true when the view loads and false when the
        /// timeout or Unload comes first. While a debugger is attached, the timeout is five minutes
        /// instead.
        /// </summary>
        public async Task<bool> LoadAsync(ShowControllerViewSettings settings, TimeSpan timeout)
        {
            // Unloaded and Unload clear the view, but a timeout does not. After a timeout, Unload
            // must run before loading again.
            if (remoteDesktopControllerView != null)
            {
                throw new InvalidOperationException("Operation already in progrss");
            }

            loadedTaskCompletionSource = new TaskCompletionSource<bool>();

            this.cancellationTokenSource = Debugger.IsAttached
                ? new CancellationTokenSource(TimeSpan.FromMinutes(5))
                : new CancellationTokenSource(timeout);

            // On timeout, the overlay content is removed and hidden, the load reports false, and
            // the source is released. The remoteDesktopControllerView field keeps its value.
            this.cancellationTokenRegistration = cancellationTokenSource.Token.Register(() =>
            {
                this.windowManager.SetTitleOverlayContent(null, visible: false);
                this.loadedTaskCompletionSource.TrySetResult(false);
                this.Cleanup();
            });

            // Blocks until the view is built and handed to the shell, so the await below only
            // waits for Loaded, Unload or the timeout.
            this.ExecuteOnDispatcher(() =>
            {
                controllerViewModel = new RemoteDesktopControllerViewModel(settings);
                this.SubscribeToControllerViewModelEvents();

                remoteDesktopControllerView = new RemoteDesktopControllerView
                {
                    DataContext = controllerViewModel
                };
                // Loaded and the timeout race each other. Only the first to finish sets the
                // result, so TrySetResult is used rather than SetResult. Once loaded, the timeout
                // is released.
                remoteDesktopControllerView.Loaded += (sender, args) =>
                {
                    loadedTaskCompletionSource.TrySetResult(true);
                    this.Cleanup();
                };

                // Clears the view so a new load is allowed, then tells subscribers the view has
                // left.
                remoteDesktopControllerView.Unloaded += (sender, args) =>
                {
                    this.UnsubscribeFromControllerViewModelEvents();
                    this.remoteDesktopControllerView = null;

                    this.UnloadedEvent?.Invoke(this, EventArgs.Empty);
                };

                this.windowManager.SetTitleOverlayContent(remoteDesktopControllerView, visible: true);
            });

            // ConfigureAwait(false) lets the caller resume off the UI thread.
            return await this.loadedTaskCompletionSource.Task.ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Works whether or not a load is pending. A waiting LoadAsync returns false, and the
        /// overlay content is cleared but left visible.
        /// </summary>
        public void Unload()
        {
            this.ExecuteOnDispatcher(() =>
            {
                this.UnsubscribeFromControllerViewModelEvents();
                this.windowManager.SetTitleOverlayContent(null, visible: true);

                this.remoteDesktopControllerView = null;
                this.controllerViewModel = null;
            });

            // These lines run after the dispatcher work, on the caller's thread.
            this.loadedTaskCompletionSource?.TrySetResult(false);
            this.loadedTaskCompletionSource = null;
            this.Cleanup();
        }

        public void UpdateSettings(UpdateControllerViewSettings settings)
        {
            // Throws until LoadAsync has built the view model, and again after Unload.
            if (controllerViewModel == null)
            {
                throw new InvalidOperationException(
                    $"The remote desktop controller is not loaded.");
            }

            // Null fields leave the current values unchanged, so callers send only what changes.
            if (settings.HeaderText != null)
            {
                controllerViewModel.HeaderText = settings.HeaderText;
            }

            if (settings.SmartSizing.HasValue)
            {
                controllerViewModel.SmartSizing = settings.SmartSizing;
            }
        }

        private void SubscribeToControllerViewModelEvents()
        {
            // Unhooking first keeps the handlers from being attached twice to the same view model.
            UnsubscribeFromControllerViewModelEvents();
            controllerViewModel.MeetingControlsEvent += OnMeetingControlsEvent;
            controllerViewModel.SmartSizingEvent += OnSmartSizingEvent;
            controllerViewModel.StopDesktopControlEvent += OnStopDesktopControlEvent;
        }

        private void UnsubscribeFromControllerViewModelEvents()
        {
            if (controllerViewModel == null)
            {
                return;
            }

            controllerViewModel.MeetingControlsEvent -= OnMeetingControlsEvent;
            controllerViewModel.SmartSizingEvent -= OnSmartSizingEvent;
            controllerViewModel.StopDesktopControlEvent -= OnStopDesktopControlEvent;
        }

        /// <summary>
        /// Each forwarder re-raises with this manager as the sender, so subscribers never see the
        /// view model.
        /// </summary>
        private void OnMeetingControlsEvent(object sender, MeetingControlsEventArgs e)
        {
            this.MeetingControlsEvent?.Invoke(this, e);
        }

        private void OnSmartSizingEvent(object sender, ViewportEventArgs e)
        {
            this.SmartSizingEvent?.Invoke(this, e);
        }

        private void OnStopDesktopControlEvent(object sender, EventArgs e)
        {
            this.StopDesktopControlEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Repeat calls do nothing more: the null check and the default registration, whose Dispose
        /// does nothing, cover them. Disposing the source stops a pending timeout from firing.
        /// </summary>
        private void Cleanup()
        {
            cancellationTokenSource?.Dispose();
            cancellationTokenSource = null;

            this.cancellationTokenRegistration.Dispose();
            this.cancellationTokenRegistration = default;
        }

        /// <summary>
        /// Runs the callback inline when already on the shell window's thread, and otherwise blocks
        /// until that thread has run it. A null callback is ignored.
        /// </summary>
        private void ExecuteOnDispatcher(Action callback)
        {
            if (callback == null)
            {
                return;
            }

            var dispatcher = this.windowManager.BlueWindow.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                callback();
            }
            else
            {
                dispatcher.Invoke(callback);
            }
        }
    }
}
