/*
 * Bootstraps the WPF server application on Prism with Unity. The constructor takes the
 * configuration, command line and logging manager prepared by EntryPoint. OnStartup logs, moves
 * the working directory to the application folder and then hands over to Prism, whose bootstrap
 * calls Initialize, RegisterTypes, ConfigureModuleCatalog, CreateShell and OnInitialized here.
 * RegisterTypes builds the logging, configuration, application, dispatcher and diagnostic services
 * as ready instances, and registers the media client, video window and protocol services as
 * container singletons. The application and diagnostic services are kept in properties so OnExit
 * can dispose them, while the singleton services are resolved again from the container to be
 * disposed.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Configuration;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Modules;
using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.DTOs;
using SeldaNix.MediaClient.Server.Interfaces;
using SeldaNix.MediaClient.Server.Managers;
using SeldaNix.MediaClient.Server.Modules;
using SeldaNix.MediaClient.Server.Services;
using SeldaNix.MediaClient.Server.Views;
using SeldaNix.MediaClient.Services;
using SeldaNix.MediaClient.Protocol.Services.Interfaces;
using SeldaNix.MediaClient.Protocol.Services.Services;
using SeldaNix.MediaClient.Utilities;
using Microsoft.Win32;
using System;
using System.Threading.Tasks;
using System.Windows;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Events;
using Prism.Unity;

namespace SeldaNix.MediaClient.Server
{
    /// <summary>
    /// Application code - {partial class}
    /// </summary>
    internal partial class App : PrismApplication
    {
        #region Fields

        /// <summary>
        /// Wraps the shared logger facade in a LazyLogger typed to App; it is created in the
        /// constructor so every method here can log, including during registration before any
        /// logging service is in the container.
        /// </summary>
        private readonly ILogger logger;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// All three arguments are required and a null throws ArgumentNullException, so the
        /// get-only properties below are non-null for the life of the object.
        /// </summary>
        public App(ApplicationConfiguration applicationConfiguration, ApplicationCommandLine applicationCommandLine, LoggingManager loggingManager)
                : base()
        {
            // ------------ PRELOAD ------------

            ApplicationConfiguration = applicationConfiguration ?? throw new ArgumentNullException(nameof(applicationConfiguration), "Application configuration argument is required!");
            ApplicationCommandLine = applicationCommandLine ?? throw new ArgumentNullException(nameof(applicationCommandLine), "Application command line argument is required!");
            LoggingManager = loggingManager ?? throw new ArgumentNullException(nameof(loggingManager), "Logging Manager argument is required!");

            // Built from the logging manager's facade, so LoggingManager must be assigned before
            // this line.
            logger = new LazyLogger<App>(LoggingManager.LoggerFacade);
        }

        #endregion // Constructor

        #region Initialization methods

        // [virtual] - IocApplicationBootstrapper.Initialize
        public override void Initialize()
        {
            // Print diagnostics
            logger.Info("Application is initializing...");
            // Details are logged before base.Initialize runs Prism's registration and shell
            // creation, so they appear in the log ahead of any service startup messages.
            PrintApplicationDetails();

            base.Initialize();
        }

        #endregion // Initialize methods

        #region Bootstrapper presenter methods

        // [virtual] - PrismBootstrapper.OnInitialized
        protected override void OnInitialized()
        {
            // ------------ INITIALIZE ------------

            // Show main window if it needs to be shown.
            if (Server.Properties.Settings.Default.ShowMainWindow)
                Current.MainWindow?.Show();

            // The base OnInitialized is not called, so the shell is shown only by the
            // ShowMainWindow check above.
            logger.Info("Application is now initialized.");
        }

        // [virtual] - PrismBootstrapper.RegisterTypes
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Register dependencies for Client Server shell and services.
            RegisterLoggingService(containerRegistry);
            RegisterApplicationConfigurationService(containerRegistry);
            // The application, dispatcher and diagnostic services are created right here during
            // registration, while the protocol, media client and video window services are only
            // registered as singleton types and are built when first resolved.
            RegisterApplicationService(containerRegistry);
            RegisterApplicationDispatcherService(containerRegistry);
            RegisterDiagnosticService(containerRegistry);
            RegisterProtocolDispatcherService(containerRegistry);
            RegisterMediaClientService(containerRegistry);
            RegisterVideoWindowService(containerRegistry);
        }

        // [virtual] - PrismBootstrapper.ConfigureModuleCatalog
        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            // Register MediaClient Service module.
            moduleCatalog.AddModule<MediaClientServiceModule>("MediaClientServiceModule");

            // Register Client Server application module.
            moduleCatalog.AddModule<MediaClientServerModule>("MediaClientServerModule");
        }

        // [virtual] - PrismBootstrapper.CreateShell
        protected override Window CreateShell()
        {
            // ShowMainWindow picks the shell: the full MainWindow view, or a plain Window resolved
            // from the container that gets the title resource and stays hidden because
            // OnInitialized shows the window only when the same setting is on.
            if (Server.Properties.Settings.Default.ShowMainWindow)
            {
                MainWindow = this.Container.Resolve<Views.MainWindow>();
            }
            else
            {
                // Do not show MainWindow but still want to call Show() on the window
                MainWindow = this.Container.Resolve<Window>();

                if (MainWindow != null)
                {
                    MainWindow.Title = Server.Properties.Resources.MainWindow_Title;
                }

            }

            // Assigning MainWindow as well as returning it makes the window available to
            // ShowExceptionViewerInternal as the owner of the viewer dialog.
            return MainWindow;
        }

        #endregion //Bootstrapper presenter methods

        #region Session methods

        // [virtual] - Application.OnStartup
        protected override void OnStartup(StartupEventArgs e)
        {
            // ------------ PRELOAD ------------

            // Diagnostics
            LogApplicationStartup();

            // Synchronize applcation locataion and current working directory
            SynchronizeWorkingDirectory();


            // ------------ PROPERTIES ------------

            // Shutdown mode i.e. when to exit [only when Shutdown is called explicitly...]
            ShutdownMode = ShutdownMode.OnExplicitShutdown;


            // base.OnStartup hands control to Prism's bootstrap, so the working directory and
            // shutdown mode set above are already in effect when services are registered. With
            // OnExplicitShutdown, closing the shell does not end the application; Current.Shutdown
            // in the shutdown action does.
            base.OnStartup(e);
        }

        // [virtual] - Application.OnExit
        protected override void OnExit(ExitEventArgs e)
        {
            // Diagnostics
            logger.Info($"Application is shutting down with exit code [{e?.ApplicationExitCode}]...");

            // De-initialize services
            DeinitializeServices();

            // Diagnostics
            LogApplicationExit();

            // Runs after the services are disposed; once it returns, Application.Run in
            // EntryPoint.Main returns and Main deinitializes logging with exit code 0 regardless
            // of e.ApplicationExitCode.
            base.OnExit(e);
        }

        private void LogApplicationStartup()
        {
            logger.Info("Application is now running...");
        }

        private void LogApplicationExit()
        {
            logger.Info("Application is now shutdown...");
        }

        /// <summary>
        /// Logs identity, version, paths and the current working directory at Info level; with no
        /// application details it logs one warning and stops, so none of the path lines appear.
        /// </summary>
        private void PrintApplicationDetails()
        {
            // Print application details
            IApplicationDetailsRepository applicationDetails = ApplicationConfiguration?.ApplicationDetails;

            if (applicationDetails == null)
            {
                logger.Warn("No Application Details");
                return;
            }


            logger.Info($"Application Id: {applicationDetails.AppId}");
            logger.Info($"Application Product Name: {applicationDetails.ProductName}");
            // The bracketed value is the IsAppVersionOverriden flag, printed as [True] or [False].
            logger.Info($"Application Version: {applicationDetails.AppVersion} [{applicationDetails.IsAppVersionOverriden}]");
            // Paths under the local application data folder are logged with that prefix replaced
            // by %LOCALAPPDATA%, keeping the user profile path out of the log.
            logger.Info($"Application Path: {GetObfuscatedPath(applicationDetails.AppPath)}");
            logger.Info($"Application Working Directory: [{System.IO.Directory.GetCurrentDirectory()}]");

            logger.Info($"Application Base Data Path: {GetObfuscatedPath(ApplicationConfiguration.BaseDataPath)}");
            logger.Info($"Application Log Path: {GetObfuscatedPath(ApplicationConfiguration.LoggingConfiguration.LoggingOutputDirectory)}");
        }

        /// <summary>
        /// Returns path unchanged unless it contains the local application data folder; otherwise
        /// every occurrence is replaced with the literal %LOCALAPPDATA%. For example,
        /// C:\Users\someone\AppData\Local\App\Logs becomes %LOCALAPPDATA%\App\Logs. Contains and
        /// Replace compare ordinally, so a path that differs from the folder only in letter case is
        /// returned as is.
        /// </summary>
        private static string GetObfuscatedPath(string path)
        {
            string localApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            if (!path.Contains(localApplicationDataFolder))
            { return path; }

            return path.Replace(localApplicationDataFolder, "%LOCALAPPDATA%");
        }

        /// <summary>
        /// Synchronizes the application location and current working directory.
        /// </summary>
        private void SynchronizeWorkingDirectory()
        {
            // Uses the application folder from the configuration; an empty value is logged as an
            // error and the working directory is left alone.
            string appDirectory = ApplicationConfiguration.ApplicationDetails.AppDirectory;

            if (string.IsNullOrEmpty(appDirectory))
            {
                logger.Error("Failed to get application location...");
                return;
            }

            // The comparison below is ordinal and ignores case. So C:\App and c:\app skip the
            // change, while C:\App and C:\App\ still count as different and lead to the warning
            // and a SetCurrentDirectory call.
            string cwd = System.IO.Directory.GetCurrentDirectory();

            // Did we successfully get the current working directory?
            if (string.IsNullOrEmpty(cwd))
            {
                logger.Error("Failed to get current working directory...");
                return;
            }

            // No need to proceed if they are the same
            if (string.Compare(appDirectory, cwd, StringComparison.OrdinalIgnoreCase) == 0)
                return;

            // Warn and synchronize
            logger.Warn($"Application location [{appDirectory}] and current working directory [{cwd}] are not the same...");
            // Set the application directory as the current working directory
            System.IO.Directory.SetCurrentDirectory(appDirectory);
            // Get the current working directory again and print it.
            cwd = System.IO.Directory.GetCurrentDirectory();
            // Reading the directory back logs the value the OS actually holds, which may differ in
            // form from appDirectory.
            logger.Info($"Current working directory is now {cwd}");
        }

        #endregion // Session methods

        #region Properties

        /// <summary>
        /// Set once in the constructor and handed to the container as instances in
        /// RegisterApplicationConfigurationService.
        /// </summary>
        private ApplicationConfiguration ApplicationConfiguration { get; }

        private ApplicationCommandLine ApplicationCommandLine { get; }

        private LoggingManager LoggingManager { get; }

        /// <summary>
        /// Created in CreateAndInitializeApplicationService and cleared in
        /// DeinitializeApplicationService; null before registration and after exit.
        /// </summary>
        private ApplicationManager ApplicationManager { get; set; }

        private ApplicationService ApplicationService { get; set; }

        /// <summary>
        /// Set during RegisterTypes and kept so DeinitializeDiagnosticService can dispose the same
        /// instance the container hands out.
        /// </summary>
        private DiagnosticService DiagnosticService { get; set; }

        /// <summary>
        /// Resolves from the container on every access, so it relies on Prism having registered
        /// IEventAggregator before RegisterTypes calls RegisterLoggingService and
        /// CreateAndInitializeApplicationService.
        /// </summary>
        private IEventAggregator EventAggregator => this.Container.Resolve<IEventAggregator>();

        /// <summary>
        /// Null only when LoggingManager is null, which the constructor rules out, so services
        /// receive the manager's facade.
        /// </summary>
        private ILoggerFacade LoggerFacade => LoggingManager?.LoggerFacade;

        #endregion // Properties

        #region Services

        /// <summary>
        /// De-initialize services.
        /// </summary>
        private void DeinitializeServices()
        {
            // Application objects go first, then diagnostics, then the container singletons, so
            // the diagnostic service is still alive while the application service is disposed.
            DeinitializeApplicationService();
            DeinitializeDiagnosticService();
            DeinitializeMediaClientService();
            DeinitializeVideoWindowService();
        }

        #region Logging service

        /// <summary>
        /// Registers the facade as ILoggerFacade, and a LoggingService built from the manager and
        /// event aggregator as ILoggingService. Both are ready instances shared by every consumer.
        /// </summary>
        private void RegisterLoggingService(IContainerRegistry containerRegistry)
        {
            if (LoggingManager == null)
            {
                throw new InvalidOperationException("Logging manager is not available!");
            }

            // Register instances.
            containerRegistry.RegisterInstance<ILoggerFacade>(LoggerFacade);

            LoggingService loggingService = new LoggingService(LoggingManager, EventAggregator);

            containerRegistry.RegisterInstance<ILoggingService>(loggingService);
        }

        #endregion // Logging service

        #region Application configuration service

        /// <summary>
        /// Registers the configuration, its ApplicationDetails and BrandingDetails repositories and
        /// the command line as separate instances, so a consumer can depend on just the part it
        /// needs. It then wraps configuration, command line and facade in one
        /// ApplicationConfigurationService.
        /// </summary>
        private void RegisterApplicationConfigurationService(IContainerRegistry containerRegistry)
        {
            // Register instance.
            containerRegistry.RegisterInstance<IApplicationConfiguration>(ApplicationConfiguration);
            containerRegistry.RegisterInstance<IApplicationDetailsRepository>(ApplicationConfiguration.ApplicationDetails);
            containerRegistry.RegisterInstance<IBrandingDetailsRepository>(ApplicationConfiguration.BrandingDetails);
            containerRegistry.RegisterInstance<IApplicationCommandLine>(ApplicationCommandLine);

            // Register service.
            ApplicationConfigurationService applicationConfigurationService =
                    new ApplicationConfigurationService(ApplicationConfiguration, ApplicationCommandLine, LoggerFacade);

            containerRegistry.RegisterInstance<IApplicationConfigurationService>(applicationConfigurationService);
        }

        #endregion //Application configuration service

        #region Application service

        /// <summary>
        /// Builds the ApplicationManager with this App, the configuration and the facade, and gives
        /// it the shutdown action. It then builds the ApplicationService on top of the manager and
        /// stores both for later disposal.
        /// </summary>
        private ApplicationService CreateAndInitializeApplicationService()
        {

            ApplicationManager = new ApplicationManager(this, ApplicationConfiguration, LoggerFacade);

            // With a dispatcher, the action queues Current.Shutdown on the UI thread, which raises
            // OnExit and disposes services. Without one, it logs a warning and ends the process
            // through EntryPoint.ExitApplication with the ShutdownRequested code, skipping OnExit.
            ApplicationManager.SetShutdownAction((shutdownParams) =>
            {
                // We are called from some thread other than the application dispatcher thread. 
                // Marshal call to the application dispatcher thread.
                if (this.Dispatcher == null)
                {
                    logger.Warn("Failed to execute shutdown action - Application dispatcher is not available!");
                    EntryPoint.ExitApplication((int)ApplicationExitCode.ShutdownRequested);
                }
                else
                {
                    this.Dispatcher.InvokeAsync(() =>
                    {
                        // A null shutdownParams falls back to exit code 0.
                        int exitCode = shutdownParams?.ExitCode ?? 0;
                        Current.Shutdown(exitCode);
                    });
                }
            });

            ApplicationService = new ApplicationService(ApplicationManager, EventAggregator, LoggerFacade);

            return ApplicationService;
        }

        /// <summary>
        /// De-initialize the application service.
        /// </summary>
        private void DeinitializeApplicationService()
        {
            // The ApplicationManager depends on the ApplicationService. Kill the manager first.
            ApplicationManager?.Dispose();
            // Nulling both properties makes a repeated call a no-op, since both disposals use ?.
            ApplicationManager = null;

            ApplicationService?.Dispose();
            ApplicationService = null;
        }

        #region Dependency injection

        /// <summary>
        /// Throws InvalidOperationException if creation returns null. Otherwise the instance stored
        /// in ApplicationService is the one registered, so container consumers and
        /// DeinitializeApplicationService share one object.
        /// </summary>
        private void RegisterApplicationService(IContainerRegistry containerRegistry)
        {
            ApplicationService applicationService = CreateAndInitializeApplicationService();

            if (applicationService == null)
            {
                throw new InvalidOperationException("Failed to create and initialize application service!");
            }

            // Register instance.
            containerRegistry.RegisterInstance<IApplicationService>(applicationService);
        }

        #endregion // Dependency injection

        #endregion // Application service

        #region Application dispatcher service

        private ApplicationDispatcherService CreateAndInitializeApplicationDispatcherService()
        {
            // Wraps the App's own Dispatcher, which belongs to the STA thread that constructed the
            // App in EntryPoint.Main.
            return new ApplicationDispatcherService(this.Dispatcher);
        }

        #region Dependency injection

        private void RegisterApplicationDispatcherService(IContainerRegistry containerRegistry)
        {
            ApplicationDispatcherService applicationDispatcherService = CreateAndInitializeApplicationDispatcherService();

            if (applicationDispatcherService == null)
            {
                throw new InvalidOperationException("Failed to create and initialize application dispatcher service!");
            }

            // Register instance.
            containerRegistry.RegisterInstance<IApplicationDispatcherService>(applicationDispatcherService);
        }

        #endregion // Dependency injection

        #endregion // Application dispatcher service

        #region Diagnostic service

        #region Exceptions

        /// <summary>
        /// Returns without showing anything when there is no dispatcher or EnableExceptionViewer is
        /// off. Otherwise it calls straight through when already on the dispatcher thread, or
        /// awaits InvokeAsync, so the returned task completes only after the dialog closes.
        /// </summary>
        private static async Task ShowExceptionViewer(Exception ex)
        {
            if (Application.Current.Dispatcher == null)
            { return; }

            if (!ShouldShowExceptionViewer())
            { return; }

            if(Application.Current.Dispatcher.CheckAccess())
            {
                ShowExceptionViewerInternal(ex);
            }
            else
            {
                await Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    ShowExceptionViewerInternal(ex);
                });
            }
        }

        /// <summary>
        /// The main window is passed as the viewer's owner and may be the hidden plain window when
        /// ShowMainWindow is off.
        /// </summary>
        private static void ShowExceptionViewerInternal(Exception ex)
        {
            // Specify the timeout model for the exception viewer
            var viewer = new ExceptionViewer("An unexpected error occurred in the application.", ex, Application.Current.MainWindow)
            {
                AutoCloseTimeOut = GetExceptionViewerAutoCloseInterval()
            };

            // ShowDialog blocks until the viewer is closed, which holds back the process exit in
            // the unhandled-exception action.
            viewer.ShowDialog();
        }

        private static bool ShouldShowExceptionViewer()
        {
            return Server.Properties.Settings.Default.EnableExceptionViewer;
        }

        /// <summary>
        /// Returns TimeSpan.Zero unless auto-close is enabled with a positive number of seconds;
        /// for example 30 gives 00:00:30, while 0 or -5 give Zero.
        /// </summary>
        private static TimeSpan GetExceptionViewerAutoCloseInterval()
        {
            TimeSpan interval = TimeSpan.Zero;

            if (Server.Properties.Settings.Default.EnableExceptionViewerAutoClose)
            {
                int seconds = Server.Properties.Settings.Default.ExceptionViewerAutoCloseIntervalSeconds;

                if(seconds > 0)
                {
                    interval = new TimeSpan(0, 0, seconds);
                }
            }

            return interval;
        }

        #endregion // Exceptions

        /// <summary>
        /// Creates the diagnostic service and gives it the action to run on an unhandled exception.
        /// The action first awaits the viewer, so the process is not ended until it closes, then
        /// calls EntryPoint.HandleException, which logs and exits with the UnhandledException code.
        /// </summary>
        private DiagnosticService CreateAndInitializeDiagnosticService()
        {
            // Create diagnostic service
            DiagnosticService = new DiagnosticService(LoggerFacade);

            // ConfigureAwait(false) lets HandleException continue on a thread-pool thread when the
            // viewer was marshalled; HandleException ends the process with Environment.Exit, which
            // may be called from any thread.
            DiagnosticService.SetUnhandledExceptionAction(async (Exception ex) =>
            {
                // Some unhandled exception has occured. Show an exception viewer...
                await ShowExceptionViewer(ex).ConfigureAwait(false);

                //Handle the exception - provide consistent behaviour.
                EntryPoint.HandleException(ex);
            });

            return DiagnosticService;
        }

        /// <summary>
        /// De-initialize the diagnostic service.
        /// </summary>
        private void DeinitializeDiagnosticService()
        {
            DiagnosticService?.Dispose();
            DiagnosticService = null;
        }

        #region Dependency injection

        /// <summary>
        /// A null result throws; otherwise the instance kept in DiagnosticService is the one
        /// registered as IDiagnosticService.
        /// </summary>
        private void RegisterDiagnosticService(IContainerRegistry containerRegistry)
        {
            DiagnosticService diagnosticService = CreateAndInitializeDiagnosticService();
            if (diagnosticService == null)
            {
                throw new InvalidOperationException("Failed to create and initialize diagnostics service!");
            }

            // Register instance.
            containerRegistry.RegisterInstance<IDiagnosticService>(diagnosticService);
        }

        #endregion // Dependency injection

        #endregion // Diagnostic service

        #region MediaClient service

        /// <summary>
        /// Builds the configuration from the media client settings inside the application
        /// configuration and registers it as a ready instance. MediaClientService itself is built
        /// by the container on first resolution.
        /// </summary>
        private void RegisterMediaClientServiceConfiguration(IContainerRegistry containerRegistry)
        {
            MediaClientServiceConfiguration mediaClientServiceConfiguration = new MediaClientServiceConfiguration(ApplicationConfiguration.MediaClientConfiguration.MediaClientSettings);

            // Register instance.
            containerRegistry.RegisterInstance<IMediaClientServiceConfiguration>(mediaClientServiceConfiguration);
        }

        #region Dependency injection

        /// <summary>
        /// As a singleton, every resolution of IMediaClientService, including the one in
        /// DeinitializeMediaClientService, returns the same object.
        /// </summary>
        private void RegisterMediaClientService(IContainerRegistry containerRegistry)
        {
            // Register service configuration.
            RegisterMediaClientServiceConfiguration(containerRegistry);

            //Register service.
            containerRegistry.RegisterSingleton<IMediaClientService, MediaClientService>();
        }

        #endregion // Dependency injection

        /// <summary>
        /// De-initialize the MediaClient service.
        /// </summary>
        private void DeinitializeMediaClientService()
        {
            (Container.Resolve<IMediaClientService>() as MediaClientService)?.Dispose();
        }

        #endregion // MediaClient service

        #region VideoWindow service

        #region Dependency injection

        /// <summary>
        /// The factory and the service are both singletons. The service is disposed at exit by
        /// resolving it again through the container.
        /// </summary>
        private void RegisterVideoWindowService(IContainerRegistry containerRegistry)
        {
            // Register video window factory.
            containerRegistry.RegisterSingleton<IVideoWindowFactory, VideoWindowFactory>();

            //Register video window service.
            containerRegistry.RegisterSingleton<IVideoWindowService, VideoWindowService>();
        }

        #endregion // Dependency injection

        /// <summary>
        /// Resolving returns the shared singleton, creating it if nothing resolved it earlier, and
        /// disposes it through the VideoWindowService cast.
        /// </summary>
        private void DeinitializeVideoWindowService()
        {
            (Container.Resolve<IVideoWindowService>() as VideoWindowService)?.Dispose();
        }

        #endregion // VieoWindow service

        #region Protocol Dispatcher Service

        #region Dependency injection

        /// <summary>
        /// Both are singletons, so all consumers share one dispatcher and one repository of
        /// protocol records.
        /// </summary>
        private void RegisterProtocolDispatcherService(IContainerRegistry containerRegistry)
        {
            //Register service.
            containerRegistry.RegisterSingleton<IProtocolDispatcherService, ProtocolDispatcherService>();

            // Register repository.
            containerRegistry.RegisterSingleton<IProtocolRecordRepositoryService, ProtocolRecordRepositoryService>();
        }

        #endregion // Dependency injection

        #endregion // Protocol Dispatcher Service

        #endregion // Services
    }
}
