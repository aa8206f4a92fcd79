using System;
using System.Windows;
using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.Events;

namespace SeldaNix.MediaClient.Server.Interfaces
{
    /// <summary>
    /// Application manager.
    /// </summary>
    public interface IApplicationManager
    {
        /// <summary>
        /// Occurs when all application windows are closed and the application is about to shutdown.
        /// </summary>
        event ExitEventHandler Exiting;

        /// <summary>
        /// Event published when application is activated.
        /// </summary>
        event EventHandler Activated;

        /// <summary>
        /// Event published when application is deactivated.
        /// </summary>
        event EventHandler Deactivated;

        /// <summary>
        /// Occurs when a shutdown of the entire application is requested.
        /// </summary>
        event EventHandler<ShutdownRequestedEventArgs> ShutdownRequested;

        /// <summary>
        /// Application details.
        /// </summary>
        IApplicationDetailsRepository ApplicationDetails { get; }

        /// <summary>
        /// Application configuration.
        /// </summary>
        IApplicationConfiguration ApplicationConfiguration { get; }

        /// <summary>
        /// Whether or not the application has been activated.
        /// </summary>
        bool IsActivated { get; }

        /// <summary>
        /// Whether or not the application is exiting.
        /// </summary>
        bool IsExiting { get; }

        /// <summary>
        /// Gets the window on which the main application UI runs.
        /// </summary>
        Window AppMainWindow { get; }

        /// <summary>
        /// Shuts down the application with the specified exit code.
        /// </summary>
        /// <param name="exitCode">Exit code.</param>
        void Shutdown(int exitCode);

        /// <summary>
        /// Checks whether application has the specified property.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>True if the property is present, false otherwise.</returns>
        bool HasProperty(string key);

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Property value.</returns>
        object GetProperty(string key);

        /// <summary>
        /// Sets the property value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void SetProperty(string key, object value);

        /// <summary>
        /// Gets the specified configuration value.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>Configuration value.</returns>
        object GetConfigProperty(string key);

        /// <summary>
        /// Sets the specified configuration value.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value</param>
        void SetConfigProperty(string key, object value);
    }
}
