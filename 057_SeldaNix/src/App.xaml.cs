/*
 * Starts the desktop application from a container of shared managers. Startup installs the
 * exception and application managers and applies version and locale overrides from user settings.
 * It migrates storage when needed, sets up the theme and the web view plugin, then builds and
 * places the main BlueWindow that hosts the React Native host. Restart and shutdown requests run
 * on the UI thread. Exit disposes the host's packages, the host and the exception manager.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Windows;
using SeldaNix.ApplicationCore;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.AppUI;
using SeldaNix.AppUI.Managers.WeatherPersonMode;
using SeldaNix.AppUI.Shell;
using SeldaNix.AudioDriver;
using SeldaNix.AudioManager.React;
using SeldaNix.Bootstrapper;
using SeldaNix.Common.App.Config;
using SeldaNix.Common.UI.Controls;
using SeldaNix.Config;
using SeldaNix.Diagnostics;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.JSCrashReporter;
using SeldaNix.Locators;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Managers;
using SeldaNix.OutlookIntegrator.React;
using SeldaNix.Properties;
using SeldaNix.Protocol.React;
using SeldaNix.ReactExtensions;
using SeldaNix.ReactNative.UIComponents;
using SeldaNix.SendReportHandler;
using SeldaNix.SendReportHandler.DTOs;
using SeldaNix.Spaces.React;
using SeldaNix.Updater.DTOs;
using SeldaNix.Updater.React;
using SeldaNix.VideoShare;
using SeldaNix.ViewModels;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Managers;
using SeldaNix.VideoEffects.React;
using SeldaNix.WebView.Core;
using SeldaNix.WebView.Plugins;
using WelvoNor;

namespace SeldaNix
{
    /// <summary>
    /// The application: creates the managers that need a running application, the React Native
    /// host with every part's package, and the shell window that shows it.
    /// </summary>
    public partial class App : Application, ISingleInstanceApp
    {
        private readonly ILogger logger = new LazyLogger<App>();
        private readonly BlueContainer container;
        /// <summary>
        /// Assigned in OnStartup and null before then, so OnExit guards it with null-conditional
        /// calls.
        /// </summary>
        private AppReactNativeHost reactNativeHost;

        /// <summary>
        /// Startup, exit and external command lines all read their managers from the container, so
        /// a null one is refused at once.
        /// </summary>
        internal App(BlueContainer container)
        {
            this.container = container ?? throw new ArgumentNullException(nameof(container));
        }

        /// <summary>
        /// Set when the application was asked to restart; the entry point restarts it after exit.
        /// </summary>
        public RestartParams RestartParams { get; private set; }

        /// <summary>
        /// Arguments signalled here go to the same CommandLineManager as the startup arguments.
        /// MainWindow is null until OnStartup creates it, so activation is skipped before then. The
        /// result is always true.
        /// </summary>
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            container.CommandLineManager.Process(args);
            MainWindow?.Activate();
            return true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Installed first because the ApplicationManager constructor receives
            // container.ExceptionManager and copies its crash count.
            container.SetExceptionManager(new HockeyExceptionManager(true));
            var applicationManager = new ApplicationManager(this, null, container.ExceptionManager);
            applicationManager.CrashesCount = container.ExceptionManager.CrashesCount;
            container.SetApplicationManager(applicationManager);
            var settings = Settings.Default;
            // As the media client server does: a malformed override keeps the assembly's version.
            if (settings.OverrideAppVersion && Version.TryParse(settings.OverrideAppVersionValue, out var appVersion))
            {
                applicationManager.OverrideAppVersion(appVersion);
            }

            // Locale and language not overridden stay null, so the system's are answered.
            applicationManager.AppDetails.LocalizationDetails = new LocalizationDetails
            {
                Locale = settings.OverrideLocale ? new CultureInfo(settings.OverrideLocaleValue) : null,
                Language = settings.OverrideLanguage ? new CultureInfo(settings.OverrideLanguageValue) : null
            };
            // Both actions run through Dispatcher.Invoke, so Shutdown happens on the application's
            // thread whichever thread asks. RestartParams is stored before Shutdown so that it is
            // already set when the application exits.
            applicationManager.SetRestartAction(restartParams => Dispatcher.Invoke(() =>
            {
                RestartParams = restartParams;
                Shutdown();
            }));
            applicationManager.SetShutdownAction(shutdownParams => Dispatcher.Invoke(() => Shutdown(shutdownParams.ExitCode)));

            // Runs before the theme, the plugin, the window or the host are set up.
            if (StorageMigrationHelper.IsMigrationRequired())
            {
                StorageMigrationHelper.Migrate();
            }

            ThemeManager.Initialize(applicationManager.VdiMode);
            WebViewComponentManager.AddPlugin(new WebView2Plugin());

            // The place the user left the window, once saved; before that the default size at the
            // startup location.
            MainWindow = new BlueWindow
            {
                Title = ApplicationConstants.AppName,
                Width = settings.Width,
                Height = settings.Height,
                MinWidth = settings.DefaultMinWidth,
                MinHeight = settings.DefaultMinHeight,
                WindowStartupLocation = settings.LocationSaved ? WindowStartupLocation.Manual : settings.MainWindowStartupLocation
            };
            // A window closed while maximized saved its restore bounds, say 100, 50 and 1200 by
            // 800, with Maximized. It reopens maximized, and restoring it returns to those bounds.
            if (settings.LocationSaved)
            {
                MainWindow.Top = settings.Top;
                MainWindow.Left = settings.Left;
                MainWindow.WindowState = settings.WindowState;
            }

            // The host takes a shell window manager over this window, and the view model takes the
            // host. OnCreate runs before Show, so the window first appears with the host created.
            reactNativeHost = CreateReactNativeHost(applicationManager, new ShellWindowManager(MainWindow));
            MainWindow.DataContext = new ShellViewModel(applicationManager, reactNativeHost);
            MainWindow.Content = reactNativeHost;
            reactNativeHost.OnCreate();
            MainWindow.Show();
            // Subscribed once shown: before that the window has no RestoreBounds to save.
            MainWindow.Closing += (sender, args) => SaveWindowPlacement((Window)sender);

            // The command line this instance was started with goes to the watchers too.
            container.CommandLineManager.Process(e.Args);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Packages are disposed before the host that holds them.
            reactNativeHost?.DisposePackages();
            reactNativeHost?.Dispose();
            container.ExceptionManager?.Dispose();
            base.OnExit(e);
        }

        /// <summary>
        /// Saves the window's place for the next start; a maximized or minimized window saves the
        /// bounds it restores to.
        /// </summary>
        private static void SaveWindowPlacement(Window window)
        {
            var settings = Settings.Default;
            var bounds = window.RestoreBounds;
            settings.Top = bounds.Top;
            settings.Left = bounds.Left;
            settings.Width = bounds.Width;
            settings.Height = bounds.Height;
            settings.WindowState = window.WindowState;
            // Makes the next start use Manual placement with these values; a window closed
            // minimized also reopens minimized.
            settings.LocationSaved = true;
            settings.Save();
        }

        private AppReactNativeHost CreateReactNativeHost(ApplicationManager applicationManager, ShellWindowManager shellWindowManager)
        {
            // A missing section, or one of another type, falls back to a default configuration.
            var meetings = ConfigurationManager.GetSection("MeetingsConfiguration") as MeetingsConfiguration ?? new MeetingsConfiguration();
            var host = new AppReactNativeHost(meetings.AuxWindowsSupported.Cast<string>().ToArray());

            // The handler is registered before the package joins the host and sends JavaScript
            // exceptions to the container's exception manager.
            var jsCrashReporter = new JSCrashReporterPackage();
            jsCrashReporter.RegisterErrorHandler(container.ExceptionManager.HandleJavascriptException);

            // Added first because the AppUI and VideoShare packages read its ActiveSessionManager
            // through GetPackage.
            host.AddPackage("ApplicationCore", new ApplicationCorePackage(applicationManager));
            // One configuration object, with one base data folder, is shared by the effects
            // manager, the VideoEffects package and the updater.
            var videoEffectsConfiguration = new VideoEffectsConfiguration { BaseDataFolder = ApplicationConstants.BaseDataPath };
            var mediaClientLocator = new MediaClientLocator(host);
            var weatherPersonModeManager = new WeatherPersonManager(mediaClientLocator, new VideoEffectsManager(videoEffectsConfiguration));
            host.AddPackage("AppUI", new AppUIPackage(applicationManager, shellWindowManager, mediaClientLocator, weatherPersonModeManager,
                host.GetPackage<ApplicationCorePackage>().ActiveSessionManager));
            host.AddPackage("Diagnostics", new DiagnosticsPackage(container.LoggerManager,
                new TraceEventLoggerManager(new ReduxLogConfiguration()),
                new TraceEventLoggerManager(new ReactBridgeLogConfiguration())));
            host.AddPackage("SendReportHandler", new SendReportHandlerPackage(new SendReportConfiguration
            {
                LogsFolder = ApplicationConstants.BaseLogPath,
                CrashDumpOutputPath = ApplicationConstants.CrashDumpPath
            }));
            host.AddPackage("JSCrashReporter", jsCrashReporter);
            host.AddPackage("ReactOverrides", new ReactOverridesPackage(container.LoggerManager.LoggerFacade));
            host.AddPackage("UIComponents", new SeldaNixUIComponentsPackage(ThemeManager.GetFocusStyle()));
            host.AddPackage("ProtocolHandler", new ProtocolHandlerPackage(container.ProtocolHandlerManager));
            host.AddPackage("AudioManager", new AudioManagerPackage(new AudioDriverManager()));
            host.AddPackage("VideoEffects", new VideoEffectsPackage(videoEffectsConfiguration));
            host.AddPackage("Updater", new NativeUpdatePackage(new UpdateConfiguration { VideoEffectsConfiguration = videoEffectsConfiguration }));
            host.AddPackage("WelvoNor", new WelvoNorPackage(new SeldaNixMediaLibraryConfiguration(), container.LoggerManager.LoggerFacade));
            host.AddPackage("VideoShare", new VideoSharePackage(mediaClientLocator, host.GetPackage<ApplicationCorePackage>().ActiveSessionManager));
            host.AddPackage("Spaces", new SeldaNixSpacesReactPackage());
            host.AddPackage("OutlookIntegrator", new OutlookIntegratorPackage());

            // Fifteen AddPackage calls precede this, each under a distinct name.
            logger.Info($"The React host has {host.Packages.Count} packages");
            return host;
        }
    }
}
