using System;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs.TeleHealth;
using SeldaNix.AppUI.Events.TeleHealth;
using SeldaNix.AppUI.Exceptions.TeleHealth;
using SeldaNix.AppUI.ViewModels.TeleHealth;
using SeldaNix.AppUI.Views;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Windows.Common.Utilities;

namespace SeldaNix.AppUI.Managers.TeleHealth
{
    /// <summary>
    /// Opens, updates and closes the TeleHealth window on the application's UI thread, and
    /// passes the window's opened, closed and content share requests on.
    /// </summary>
    public sealed class TeleHealthWindowManager : IDisposable
    {
        #region Private(s)

        private readonly ILogger logger = new LazyLogger<TeleHealthWindowManager>();

        private readonly IApplicationManager applicationManager;

        private TeleHealthWindow teleHealthWindow;

        private TeleHealthViewModel teleHealthViewModel;

        /// <summary>
        /// The page the window shows, as last opened or updated.
        /// </summary>
        private TeleHealthState currentState;

        private long isOpeningAtomic;

        private long isClosingAtomic;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="TeleHealthWindowManager"/> class.
        /// </summary>
        /// <param name="applicationManager">The application manager (its dispatcher runs the window).</param>
        public TeleHealthWindowManager(IApplicationManager applicationManager)
        {
            this.applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), "Failed to create TeleHealth window manager");
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the TeleHealth window has opened.
        /// </summary>
        public event EventHandler<TeleHealthOpenedEventArgs> OpenedEvent;

        /// <summary>
        /// Raised when the TeleHealth window has closed.
        /// </summary>
        public event EventHandler<TeleHealthClosedEventArgs> ClosedEvent;

        /// <summary>
        /// Raised when the TeleHealth window asks to start or stop sharing itself.
        /// </summary>
        public event EventHandler<ContentShareCommandEventArgs> ContentShareCommandEvent;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the TeleHealth window is open.
        /// </summary>
        public bool IsOpen => this.teleHealthWindow != null;

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Closes the window, if any, without raising the closed event.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                ExecuteOnDispatcher(() => CloseWindowInternal(false));
            }
            finally
            {
                IsDisposed = true;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the TeleHealth window, closing one that is already open.
        /// </summary>
        /// <param name="settings">The page, sharing state and window settings; null takes the defaults.</param>
        /// <returns>The page the window opened on.</returns>
        public async Task<TeleHealthState> ShowAsync(ShowTeleHealthSettings settings)
        {
            if (Interlocked.CompareExchange(ref this.isOpeningAtomic, 1, 0) != 0)
            {
                throw new TeleHealthAlreadyOpeningException("The TeleHealth window is already opening");
            }

            try
            {
                if (IsOpen)
                {
                    try
                    {
                        await this.applicationManager.Dispatcher.RunAsync(() => CloseWindowInternal(true)).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        throw new TeleHealthCloseFailedException("Failed to close the open TeleHealth window", ex);
                    }
                }

                var showSettings = settings?.DeepCopy() ?? new ShowTeleHealthSettings();
                try
                {
                    await this.applicationManager.Dispatcher.RunAsync(() => OpenWindowInternal(showSettings)).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    throw new TeleHealthOpenFailedException("Failed to open the TeleHealth window", ex);
                }

                var state = this.currentState?.DeepCopy();
                OpenedEvent?.Invoke(this, new TeleHealthOpenedEventArgs { State = state });
                return state;
            }
            finally
            {
                Interlocked.Exchange(ref this.isOpeningAtomic, 0);
            }
        }

        /// <summary>
        /// Closes the TeleHealth window.
        /// </summary>
        /// <returns>The page the window showed last, or null when no window was open.</returns>
        public async Task<TeleHealthState> CloseAsync()
        {
            if (Interlocked.CompareExchange(ref this.isClosingAtomic, 1, 0) != 0)
            {
                throw new TeleHealthAlreadyClosingException("The TeleHealth window is already closing");
            }

            try
            {
                if (!IsOpen)
                {
                    return null;
                }

                var state = this.currentState?.DeepCopy();
                try
                {
                    await this.applicationManager.Dispatcher.RunAsync(() => CloseWindowInternal(true)).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    throw new TeleHealthCloseFailedException("Failed to close the TeleHealth window", ex);
                }

                return state;
            }
            finally
            {
                Interlocked.Exchange(ref this.isClosingAtomic, 0);
            }
        }

        /// <summary>
        /// Brings the TeleHealth window to the front.
        /// </summary>
        public Task BringToFrontAsync()
        {
            return RunOnDispatcherAsync(() =>
            {
                if (this.teleHealthWindow != null)
                {
                    WindowUtilities.BringWindowToTop(this.teleHealthWindow);
                }
            });
        }

        /// <summary>
        /// Sets the caption of the TeleHealth window.
        /// </summary>
        /// <param name="title">The caption.</param>
        public Task SetTitleAsync(string title)
        {
            return RunOnDispatcherAsync(() =>
            {
                if (this.teleHealthViewModel != null)
                {
                    this.teleHealthViewModel.Title = title ?? string.Empty;
                }
            });
        }

        /// <summary>
        /// Navigates the window to the state's location, or posts its data to the page.
        /// </summary>
        /// <param name="teleHealthState">The new page state.</param>
        public async Task UpdateStateAsync(TeleHealthState teleHealthState)
        {
            if (teleHealthState == null)
            {
                throw new TeleHealthInvalidDataException("No TeleHealth state specified");
            }

            this.currentState = teleHealthState.DeepCopy();
            var viewModel = this.teleHealthViewModel;
            if (viewModel != null)
            {
                await viewModel.UpdateStateAsync(teleHealthState).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Updates whether the window may be shared and whether it is being shared.
        /// </summary>
        /// <param name="teleHealthSharingState">The sharing state.</param>
        public void UpdateSharingState(TeleHealthSharingState teleHealthSharingState)
        {
            if (teleHealthSharingState == null)
            {
                throw new TeleHealthInvalidDataException("No TeleHealth sharing state specified");
            }

            ExecuteOnDispatcher(() => this.teleHealthViewModel?.UpdateSharingState(teleHealthSharingState));
        }

        /// <summary>
        /// Updates the caption, taskbar button and activation of the window.
        /// </summary>
        /// <param name="teleHealthWindowSettings">The window settings.</param>
        public void UpdateWindowSettings(TeleHealthWindowSettings teleHealthWindowSettings)
        {
            if (teleHealthWindowSettings == null)
            {
                throw new TeleHealthInvalidDataException("No TeleHealth window settings specified");
            }

            ExecuteOnDispatcher(() =>
            {
                var viewModel = this.teleHealthViewModel;
                if (viewModel == null)
                {
                    return;
                }

                viewModel.Title = teleHealthWindowSettings.Title ?? string.Empty;
                viewModel.ShowInTaskbar = teleHealthWindowSettings.ShowInTaskbar;
                viewModel.ShowActivated = teleHealthWindowSettings.ShowActivated;
            });
        }

        /// <summary>
        /// Asks the window for the settings to share itself; they come back through
        /// <see cref="ContentShareCommandEvent"/>.
        /// </summary>
        public void RequestStartContentShareSettings()
        {
            ExecuteOnDispatcher(() => this.teleHealthViewModel?.RequestStartContentShareSettings());
        }

        #endregion

        #region Window Support

        /// <summary>
        /// Creates the view model and the window and shows it. Runs on the UI thread.
        /// </summary>
        private void OpenWindowInternal(ShowTeleHealthSettings settings)
        {
            this.currentState = settings.TeleHealthState?.DeepCopy();

            var viewModel = new TeleHealthViewModel(settings, this.applicationManager.VdiMode);
            viewModel.ContentShareCommandEvent += OnContentShareCommandEvent;

            var window = new TeleHealthWindow(viewModel);
            viewModel.TeleHealthWindow = window;
            viewModel.WebView.WebView = window.webView;
            window.ContentRendered += OnWindowContentRendered;
            window.Closed += OnWindowClosed;

            this.teleHealthViewModel = viewModel;
            this.teleHealthWindow = window;
            window.Show();
        }

        /// <summary>
        /// Closes the window and drops its view model. Runs on the UI thread.
        /// </summary>
        /// <param name="raiseEvent">True to raise the closed event.</param>
        private void CloseWindowInternal(bool raiseEvent)
        {
            var window = this.teleHealthWindow;
            if (window == null)
            {
                return;
            }

            window.Closed -= OnWindowClosed;
            window.ContentRendered -= OnWindowContentRendered;
            window.Close();
            ReleaseWindow(raiseEvent);
        }

        /// <summary>
        /// Forgets the window and its view model, and tells listeners it closed.
        /// </summary>
        private void ReleaseWindow(bool raiseEvent)
        {
            var viewModel = this.teleHealthViewModel;
            if (viewModel != null)
            {
                viewModel.ContentShareCommandEvent -= OnContentShareCommandEvent;
                viewModel.Dispose();
            }

            this.teleHealthViewModel = null;
            this.teleHealthWindow = null;

            if (raiseEvent)
            {
                ClosedEvent?.Invoke(this, new TeleHealthClosedEventArgs { State = this.currentState?.DeepCopy() });
            }
        }

        private void OnWindowContentRendered(object sender, EventArgs e)
        {
            this.teleHealthViewModel?.ContentRenderedCommand.Execute(null);
        }

        /// <summary>
        /// The user closed the window.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            if (sender is TeleHealthWindow window)
            {
                window.Closed -= OnWindowClosed;
                window.ContentRendered -= OnWindowContentRendered;
            }

            this.logger.Info("TeleHealth window closed by the user");
            ReleaseWindow(true);
        }

        private void OnContentShareCommandEvent(object sender, ContentShareCommandEventArgs e)
        {
            ContentShareCommandEvent?.Invoke(this, e);
        }

        private void ExecuteOnDispatcher(Action callback)
        {
            if (this.applicationManager.Dispatcher == null || this.applicationManager.Dispatcher.HasThreadAccess)
            {
                callback();
            }
            else
            {
                this.applicationManager.Dispatcher.Run(callback);
            }
        }

        private Task RunOnDispatcherAsync(Action callback)
        {
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                callback();
                return Task.CompletedTask;
            }

            return this.applicationManager.Dispatcher.RunAsync(callback);
        }

        #endregion
    }
}
