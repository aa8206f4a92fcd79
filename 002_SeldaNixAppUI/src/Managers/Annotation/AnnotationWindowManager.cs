using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs.Annotation;
using SeldaNix.AppUI.Events.Annotation;
using SeldaNix.AppUI.Events.TeleHealth;
using SeldaNix.AppUI.Exceptions.Annotation;
using SeldaNix.AppUI.ViewModels;
using SeldaNix.AppUI.Views;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Windows.Common.Utilities;

namespace SeldaNix.AppUI.Managers.Annotation
{
    /// <summary>
    /// Opens, updates and closes the annotation window on the application's UI thread, and
    /// passes the window's opened, closed and content share requests on.
    /// </summary>
    public sealed class AnnotationWindowManager : IDisposable
    {
        #region Private(s)

        private readonly ILogger logger = new LazyLogger<AnnotationWindowManager>();

        private readonly IApplicationManager applicationManager;

        /// <summary>
        /// The open window's view model; the window is reached through its
        /// <see cref="AnnotationViewModel.AnnotationWindow"/>.
        /// </summary>
        private AnnotationViewModel annotationViewModel;

        /// <summary>
        /// The page and window settings, as last opened or updated.
        /// </summary>
        private AnnotationWindowState currentState;

        private long isOpeningAtomic;

        private long isClosingAtomic;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationWindowManager"/> class.
        /// </summary>
        /// <param name="applicationManager">The application manager (its dispatcher runs the window).</param>
        public AnnotationWindowManager(IApplicationManager applicationManager)
        {
            this.applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), "Failed to create annotation window manager");
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the annotation window has opened.
        /// </summary>
        public event EventHandler<AnnotationOpenedEventArgs> OpenedEvent;

        /// <summary>
        /// Raised when the annotation window has closed.
        /// </summary>
        public event EventHandler<AnnotationClosedEventArgs> ClosedEvent;

        /// <summary>
        /// Raised when the annotation window asks to start or stop sharing itself.
        /// </summary>
        public event EventHandler<ContentShareCommandEventArgs> ContentShareCommandEvent;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the annotation window is open.
        /// </summary>
        public bool IsOpen => this.annotationViewModel != null;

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
                if (IsOpen)
                {
                    ExecuteOnDispatcher(() => CloseWindowInternal(false));
                }
            }
            finally
            {
                IsDisposed = true;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the annotation window, closing one that is already open.
        /// </summary>
        /// <param name="settings">The page and window settings; null takes the defaults.</param>
        /// <returns>The state the window opened with.</returns>
        public async Task<AnnotationWindowState> ShowAsync(ShowAnnotationSettings settings)
        {
            if (Interlocked.CompareExchange(ref this.isOpeningAtomic, 1, 0) != 0)
            {
                throw new AnnotationAlreadyOpeningException("The annotation window is already opening");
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
                        throw new AnnotationCloseFailedException("Failed to close the open annotation window", ex);
                    }
                }

                var showSettings = settings?.DeepCopy() ?? new ShowAnnotationSettings();
                this.currentState = new AnnotationWindowState
                {
                    AnnotationState = showSettings.AnnotationState?.DeepCopy() ?? new AnnotationState(string.Empty),
                    AnnotationWindowSettings = showSettings.AnnotationWindowSettings?.DeepCopy() ?? new AnnotationWindowSettings()
                };

                try
                {
                    await this.applicationManager.Dispatcher.RunAsync(() => OpenWindowInternal(showSettings)).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    throw new AnnotationOpenFailedException("Failed to open the annotation window", ex);
                }

                var state = this.currentState?.DeepCopy();
                OpenedEvent?.Invoke(this, new AnnotationOpenedEventArgs { State = state });
                return state;
            }
            finally
            {
                Interlocked.Exchange(ref this.isOpeningAtomic, 0);
            }
        }

        /// <summary>
        /// Closes the annotation window.
        /// </summary>
        /// <returns>The window's last state, or null when no window was open.</returns>
        public async Task<AnnotationWindowState> CloseAsync()
        {
            if (Interlocked.CompareExchange(ref this.isClosingAtomic, 1, 0) != 0)
            {
                throw new AnnotationAlreadyClosingException("The annotation window is already closing");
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
                    throw new AnnotationCloseFailedException("Failed to close the annotation window", ex);
                }

                return state;
            }
            finally
            {
                Interlocked.Exchange(ref this.isClosingAtomic, 0);
            }
        }

        /// <summary>
        /// Brings the annotation window to the front.
        /// </summary>
        public Task BringToFrontAsync()
        {
            return RunOnDispatcherAsync(BringToFrontInternal);
        }

        /// <summary>
        /// Sets the caption of the annotation window.
        /// </summary>
        /// <param name="title">The caption.</param>
        public Task SetTitleAsync(string title)
        {
            var windowSettings = this.currentState?.AnnotationWindowSettings;
            if (windowSettings != null)
            {
                windowSettings.Title = title;
            }

            return RunOnDispatcherAsync(() =>
            {
                if (this.annotationViewModel != null)
                {
                    this.annotationViewModel.Title = title ?? string.Empty;
                }
            });
        }

        /// <summary>
        /// Points the window at the state's page.
        /// </summary>
        /// <param name="annotationState">The new page state.</param>
        public async Task UpdateStateAsync(AnnotationState annotationState)
        {
            if (annotationState == null)
            {
                throw new AnnotationInvalidDataException("No annotation state specified");
            }

            if (this.currentState != null)
            {
                this.currentState.AnnotationState = annotationState.DeepCopy();
            }

            var viewModel = this.annotationViewModel;
            if (viewModel != null)
            {
                await viewModel.UpdateStateAsync(annotationState).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Updates the caption, taskbar button and activation of the window.
        /// </summary>
        /// <param name="annotationWindowSettings">The window settings.</param>
        public void UpdateWindowSettings(AnnotationWindowSettings annotationWindowSettings)
        {
            if (annotationWindowSettings == null)
            {
                throw new AnnotationInvalidDataException("No annotation window settings specified");
            }

            if (this.currentState != null)
            {
                this.currentState.AnnotationWindowSettings = annotationWindowSettings.DeepCopy();
            }

            ExecuteOnDispatcher(() =>
            {
                var viewModel = this.annotationViewModel;
                if (viewModel == null)
                {
                    return;
                }

                viewModel.Title = annotationWindowSettings.Title ?? string.Empty;
                viewModel.ShowInTaskbar = annotationWindowSettings.ShowInTaskbar;
                viewModel.ShowActivated = annotationWindowSettings.ShowActivated;
            });
        }

        /// <summary>
        /// Asks the window for the settings to share itself; they come back through
        /// <see cref="ContentShareCommandEvent"/>.
        /// </summary>
        public void RequestStartContentShareSettings()
        {
            ExecuteOnDispatcher(() => this.annotationViewModel?.RequestStartContentShareSettings());
        }

        #endregion

        #region Window Support

        /// <summary>
        /// Creates the view model and the window and shows it. Runs on the UI thread.
        /// </summary>
        private void OpenWindowInternal(ShowAnnotationSettings settings)
        {
            var viewModel = new AnnotationViewModel(settings);
            viewModel.ContentShareCommandEvent += OnContentShareCommandEvent;

            var window = new AnnotationWindow(viewModel);
            viewModel.AnnotationWindow = window;
            window.Closed += OnWindowClosed;

            this.annotationViewModel = viewModel;
            window.Show();
        }

        /// <summary>
        /// Closes the window and drops its view model. Runs on the UI thread.
        /// </summary>
        /// <param name="raiseEvent">True to raise the closed event.</param>
        private void CloseWindowInternal(bool raiseEvent)
        {
            if (this.annotationViewModel?.AnnotationWindow is AnnotationWindow window)
            {
                window.Closed -= OnWindowClosed;
                window.Close();
            }

            ReleaseWindow(raiseEvent);
        }

        private void BringToFrontInternal()
        {
            if (this.annotationViewModel?.AnnotationWindow is Window window)
            {
                WindowUtilities.BringWindowToTop(window);
            }
        }

        /// <summary>
        /// Forgets the window and its view model, and tells listeners it closed.
        /// </summary>
        private void ReleaseWindow(bool raiseEvent)
        {
            var viewModel = this.annotationViewModel;
            this.annotationViewModel = null;
            if (viewModel != null)
            {
                // A closed window stops sharing itself. The view model sends the stop request from
                // the thread pool, so its handler stays hooked until then; the view model goes with it.
                viewModel.ClosingCommand.Execute(null);
                viewModel.Dispose();
            }

            if (raiseEvent)
            {
                ClosedEvent?.Invoke(this, new AnnotationClosedEventArgs { State = this.currentState?.DeepCopy() });
            }
        }

        /// <summary>
        /// The user closed the window, or ended the session from its toolbar.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            if (sender is AnnotationWindow window)
            {
                window.Closed -= OnWindowClosed;
            }

            this.logger.Info("Annotation window closed by the user");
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
