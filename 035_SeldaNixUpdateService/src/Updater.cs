using SeldaNix.Common.App.Config;
using SeldaNix.Diagnostics.DTOs;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Interfaces;
using SeldaNix.UpdateService.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceProcess;

namespace SeldaNix.UpdateService
{
    /// <summary>
    /// Updater Windows Service responsible for updating the windows client
    /// </summary>
    /// <inheritdoc />
    public class Updater : ServiceBase
    {
        /// <summary>
        /// Service custom apply command
        /// </summary>
        private const int ServiceCustomCommandToApply = 128;

        /// <summary>
        /// Service Instance which provides IPC Capabilities 
        /// </summary>
        private UpdateBrokerService updaterService;

        /// <summary>
        /// WCF main entry point
        /// </summary>
        private ServiceHost ipcHost;

        /// <summary>
        /// Reference to Logger Manager
        /// </summary>
        private LoggerManager loggerManager;

        /// <summary>
        /// Reference to components
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public Updater()
        {
            InitializeComponent();
        }

        /// <summary>
        /// logger reference
        /// </summary>
        private ILogger Logger { get; set; }

        /// <summary>
        /// Initialize Logger Manager
        /// </summary>
        private void InitializeLoggerManager()
        {
            loggerManager = new LoggerManager();

            LoggingConfiguration loggingConfiguration = new LoggingConfiguration()
            {
                LoggingOutputFileName = ApplicationConstants.CompanyName + "-Updater.log",
                LoggingProvider = "LOG4NET",
                LoggingLevel = LogLevel.Info,
                AutoFlush = true,
                IsLoggingEnabled = true,
                UseConfigFile = true,
                LoggingOutputDirectory = ApplicationConstants.BaseLogPathForMachine
            };

            loggerManager.Initialize(loggingConfiguration);
            // The tag includes the process id, for example Updater(4120), so lines from separate
            // runs can be told apart.
            string loggerTag = $"{"Updater"}({Process.GetCurrentProcess().Id})";
            Logger = loggerManager.GetLogger(loggerTag);
        }

        /// <summary>
        /// Initialize the crash report manager
        /// </summary>
        private void InitializeCrashReportManager()
        {
            CrashReportManagerSettings crashReportSetting = new CrashReportManagerSettings()
            {
                AppSecret = Settings.Default.AppCenterKey
            };

            // A failure to start crash reporting is only logged, so the service still starts.
            try
            {
                CrashReportManager.Start(crashReportSetting);
            }
            catch (Exception diagnosticException)
            {
                Logger.Error($"Unable to start crash report manager - {diagnosticException}");
            }
        }

        #region Overrides of ServiceBase

        /// <summary>
        /// OnStart event for service start
        /// </summary>
        /// <param name="args">service start arguments</param>
        /// <inheritdoc />
        protected override void OnStart(string[] args)
        {
            // Init Logger Manager
            InitializeLoggerManager();

            // Init Crash Report Manager
            InitializeCrashReportManager();

            // Logging and crash reporting are set up before this block because its failure path
            // uses both.
            try
            {
                Logger.Info("Starting Updater Windows service");
                updaterService = new UpdateBrokerService(StopUpdateService, ServiceName, Logger);
                // All pipe clients share this one broker instance. WCF only accepts an instance
                // object when the context mode is Single.
                ipcHost = new ServiceHost(updaterService, new Uri("net.pipe://localhost/SeldaNix/"));
                ipcHost.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.Single;
                ipcHost.AddServiceEndpoint(typeof(IUpdateBrokerService), new NetNamedPipeBinding(),
                    "UpdateService");
                ipcHost.Open();
            }
            catch (Exception e)
            {
                //Send error and rethrow
                Logger.Error("Failed to start update service " + e.Message);
                CrashReportManager.TrackError(e);
                Logger.Info("Error has been sent to AppCenter");
                // Rethrowing makes the service fail to start instead of running without an IPC
                // host.
                throw;
            }
        }

        /// <summary>
        /// Stop the update service
        /// </summary>
        private void StopUpdateService()
        {
            Logger.Info("Stopping Updater WCF service host");
            // Closing asynchronously lets the ApplyUpdate call that triggered this return its
            // process id before the host goes down. Stop then raises OnStop.
            ipcHost.BeginClose((asyncResult) =>
            {
                Stop();
            }, null);
        }

        /// <summary>
        /// Called when Windows Service is stopped 
        /// </summary>
        /// <inheritdoc />
        protected override void OnStop()
        {
            Logger.Info("Stopping Updater Windows Service");
            // This is reached both from the Service Control Manager and, through Stop, after
            // StopUpdateService has begun closing the host.
            ipcHost.Close();
        }

        /// <summary>
        /// Execute Custom  commands from UI 
        /// </summary>
        /// <param name="command">custom command from UI which causes underlying action to take place</param>
        protected override void OnCustomCommand(int command)
        {
            Logger.Info($"Processing {command}");
            base.OnCustomCommand(command);

            //Apply the downloaded update
            if (command == ServiceCustomCommandToApply)
            {
                // Only command 128 applies the update, since Windows accepts custom service codes
                // only from 128 to 255. The returned process id is discarded here.
                updaterService.ApplyUpdate();
            }
        }

        /// <summary>
        /// Clean up any resources that is being used
        /// </summary>
        /// <param name="disposing">true if managed object should be disposed</param>
        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Overrides of ServiceBase

        /// <summary>
        /// Initialize Components 
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ServiceName = "SeldaNixUpdater";
        }
    }
}
