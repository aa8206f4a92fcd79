/*
 * Application-wide facade offering activation, exit, restart-request and shutdown-request events,
 * a dispatcher, process and path details, windows, culture settings, crash reporting, a
 * string-keyed property bag, config properties and a string-named command channel.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;

using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Events;
using SeldaNix.Interfaces;

namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// The Application Manager abstraction.
    /// </summary>
    public interface IApplicationManager
    {
        event EventHandler Activated;
        event EventHandler Deactivated;
        event ExitEventHandler Exit;
        event EventHandler<RestartRequestedEventArgs> RestartRequested;
        event EventHandler<ShutdownRequestedEventArgs> ShutdownRequested;

        IDispatcher Dispatcher { get; }

        bool IsActivated { get; }

        bool IsExiting { get; }

        ApplicationDetails AppDetails { get; }

        IExceptionManager ExceptionManager { get; }

        int AppId { get; }

        string AppPath { get; }

        string AppDirectory { get; }

        string AppFileName { get; }

        string AppName { get; }

        /// <summary>
        /// Unlike the other path members, the data, log and resource paths have setters, so callers
        /// can redirect them.
        /// </summary>
        string AppDataPath { get; set; }

        string AppLogPath { get; set; }

        string AppResourcePath { get; set; }

        Version AppVersion { get; }

        System.Diagnostics.FileVersionInfo AppFileVersion { get; }

        bool VdiMode { get; }

        Window AppMainWindow { get; }

        WindowCollection AppWindowCollection { get; }

        CultureInfo Locale { get; }

        CultureInfo Language { get; }

        int CrashesCount { get; }

        /// <summary>
        /// Enables or disables crash reporting.
        /// </summary>
        /// <param name="enable">indicates whether to enable or disable crash reporting.</param>
        Task EnableCrashReportingAsync(bool enable);

        /// <summary>
        /// Restarts the current process.
        /// </summary>
        void Restart();

        /// <summary>
        /// RestartParams lets callers describe the restart instead of using the plain parameterless
        /// form.
        /// </summary>
        void Restart(RestartParams restartParams);

        void Shutdown(int exitCode);

        /// <summary>
        /// HasProperty lets callers test a key before calling GetProperty; what a missing key
        /// returns is left to the implementation.
        /// </summary>
        bool HasProperty(string key);

        object GetProperty(string key);

        void SetProperty(string key, object value);

        object GetConfigProperty(string key);

        void SetConfigProperty(string key, object value);

        /// <summary>
        /// The command name, parameter and result are all untyped, so caller and implementation
        /// must agree on their shapes.
        /// </summary>
        object SendCommand(string command, object commandParameter);
    }
}
