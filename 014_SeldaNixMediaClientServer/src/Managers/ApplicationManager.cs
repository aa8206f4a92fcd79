/*
 * Wraps a WPF Application for the rest of the server. The constructor subscribes to the
 * Application's Activated, Deactivated and Exit events. Each handler updates IsActivated or
 * IsExiting before raising the matching event on this manager. Shutdown first raises
 * ShutdownRequested, then runs the action stored by SetShutdownAction; if none was stored, it only
 * raises the event. Properties are read and written through Application.Properties, with blank
 * keys skipped. Dispose removes the three event subscriptions.
 */
using System;
using System.Windows;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.DTOs;
using SeldaNix.MediaClient.Server.Events;
using SeldaNix.MediaClient.Server.Interfaces;

namespace SeldaNix.MediaClient.Server.Managers
{
    /// <summary>
    /// Application manager over the WPF application: passes on its activation and exit events,
    /// keeps its properties and runs the shutdown action that the App sets.
    /// </summary>
    internal sealed class ApplicationManager : Disposable, IApplicationManager
    {
        #region Fields

        private readonly ILogger logger;

        /// <summary>
        /// Null until SetShutdownAction is called, and Shutdown skips it while it is null. A later
        /// call to SetShutdownAction replaces the earlier action.
        /// </summary>
        private Action<ShutdownParams> shutdownAction;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// The application and its configuration are required.
        /// </summary>
        public ApplicationManager(Application application, IApplicationConfiguration applicationConfiguration, ILoggerFacade loggerFacade)
        {
            Application = application ?? throw new ArgumentNullException(nameof(application), "Application argument is required!");
            ApplicationConfiguration = applicationConfiguration ?? throw new ArgumentNullException(nameof(applicationConfiguration), "Application configuration argument is required!");

            logger = new LazyLogger<ApplicationManager>(loggerFacade);

            // These handlers are removed in Dispose. Until then the Application holds a reference
            // to this manager through them.
            Application.Activated += OnApplicationActivated;
            Application.Deactivated += OnApplicationDeactivated;
            Application.Exit += OnApplicationExit;
        }

        #endregion // Constructor

        #region IApplicationManager

        /// <inheritdoc />
        public event ExitEventHandler Exiting;

        /// <inheritdoc />
        public event EventHandler Activated;

        /// <inheritdoc />
        public event EventHandler Deactivated;

        /// <inheritdoc />
        public event EventHandler<ShutdownRequestedEventArgs> ShutdownRequested;

        /// <inheritdoc />
        public IApplicationDetailsRepository ApplicationDetails => ApplicationConfiguration.ApplicationDetails;

        /// <inheritdoc />
        public IApplicationConfiguration ApplicationConfiguration { get; }

        /// <inheritdoc />
        public bool IsActivated { get; private set; }

        /// <inheritdoc />
        public bool IsExiting { get; private set; }

        /// <inheritdoc />
        public Window AppMainWindow => Application.MainWindow;

        /// <summary>
        /// Raises ShutdownRequested, then runs the shutdown action; ignored once the application is exiting.
        /// </summary>
        public void Shutdown(int exitCode)
        {
            // IsExiting becomes true once the Application's Exit event has fired. After that,
            // Shutdown neither logs, raises ShutdownRequested nor runs the action.
            if (IsExiting)
            {
                return;
            }

            var shutdownParams = new ShutdownParams { ExitCode = exitCode };
            logger.Info($"Shutdown requested with exit code [{exitCode}]");

            // Subscribers are told of the request before the shutdown action runs.
            ShutdownRequested?.Invoke(this, new ShutdownRequestedEventArgs { Params = shutdownParams });
            shutdownAction?.Invoke(shutdownParams);
        }

        /// <inheritdoc />
        public bool HasProperty(string key)
        {
            // Null, empty or whitespace keys count as absent. So GetProperty returns null for
            // them, and SetProperty ignores them.
            return !string.IsNullOrWhiteSpace(key) && Application.Properties.Contains(key);
        }

        /// <inheritdoc />
        public object GetProperty(string key)
        {
            // A null result means either that no such key exists or that null was stored under it.
            // HasProperty tells the two cases apart.
            return HasProperty(key) ? Application.Properties[key] : null;
        }

        /// <inheritdoc />
        public void SetProperty(string key, object value)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                Application.Properties[key] = value;
            }
        }

        /// <inheritdoc />
        public object GetConfigProperty(string key)
        {
            // Config properties are not stored by this manager: reads always give null, and
            // SetConfigProperty throws NotSupportedException.
            return null;
        }

        /// <inheritdoc />
        public void SetConfigProperty(string key, object value)
        {
            throw new NotSupportedException();
        }

        #endregion // IApplicationManager

        #region Public methods

        /// <summary>
        /// Sets the action that <see cref="Shutdown"/> runs.
        /// </summary>
        public void SetShutdownAction(Action<ShutdownParams> action)
        {
            shutdownAction = action;
        }

        #endregion // Public methods

        #region Private methods

        protected override void Dispose(bool disposing)
        {
            // The handlers are removed only when called with disposing true and not yet disposed.
            // A repeated Dispose therefore does not unsubscribe twice.
            if (!IsDisposed && disposing)
            {
                Application.Activated -= OnApplicationActivated;
                Application.Deactivated -= OnApplicationDeactivated;
                Application.Exit -= OnApplicationExit;
            }

            base.Dispose(disposing);
        }

        private Application Application { get; }

        private void OnApplicationActivated(object sender, EventArgs e)
        {
            IsActivated = true;
            Activated?.Invoke(this, e);
        }

        private void OnApplicationDeactivated(object sender, EventArgs e)
        {
            IsActivated = false;
            Deactivated?.Invoke(this, e);
        }

        private void OnApplicationExit(object sender, ExitEventArgs e)
        {
            // Set before Exiting is raised, so handlers of that event already see IsExiting as
            // true. Any Shutdown call made from them returns at once.
            IsExiting = true;
            Exiting?.Invoke(this, e);
        }

        #endregion // Private methods
    }
}
