using System;
using System.Collections.Generic;
using ReactNative.Bridge;
using ReactNative.UIManager;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.Interfaces;
using SeldaNix.AppUI.Interfaces.ContentSharing;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using SeldaNix.AppUI.Interfaces.Widget;
using SeldaNix.AppUI.Managers.Collaboration;
using SeldaNix.AppUI.Modules;
using SeldaNix.AppUI.Modules.Annotation;
using SeldaNix.AppUI.Modules.Collaboration;
using SeldaNix.AppUI.Modules.TeleHealth;
using SeldaNix.AppUI.Modules.WebViewUI;
using SeldaNix.AppUI.Modules.Widget;
using SeldaNix.AppUI.Shell.Interfaces;
using SeldaNix.AppUI.ViewManagers;
using SeldaNix.AppUI.ViewManagers.Collaboration;
using SeldaNix.Common.UI.Services;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.ReactExtensions.Abstract;

namespace SeldaNix.AppUI
{
    /// <summary>
    /// The React package of the application UI: hands the shell, web view, TeleHealth, content-sharing, annotation and
    /// widget UI modules and the UI's view managers to the React host.
    /// </summary>
    public sealed class AppUIPackage : ReactNativePackageEx, IAppUIPackage
    {
        #region Members

        private readonly IApplicationManager applicationManager;
        private readonly IShellWindowManager shellWindowManager;
        private readonly IMediaClientLocator mediaClientLocator;
        private readonly IWeatherPersonModeManager weatherPersonModeManager;
        private readonly IActiveSessionManager activeSessionManager;
        private CollaborationManager collaborationManager;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AppUIPackage"/> class.
        /// </summary>
        /// <param name="applicationManager">The application manager the UI modules work with.</param>
        /// <param name="shellWindowManager">The manager of the shell (main) window.</param>
        /// <param name="mediaClientLocator">The locator of the media client the widget follows.</param>
        /// <param name="weatherPersonModeManager">The weather person mode state the widget follows.</param>
        /// <param name="activeSessionManager">The active session the content sharing views follow.</param>
        /// <remarks>The widget UI module is registered when both the media client locator and the weather
        /// person mode manager are given.</remarks>
        public AppUIPackage(IApplicationManager applicationManager, IShellWindowManager shellWindowManager,
                            IMediaClientLocator mediaClientLocator = null, IWeatherPersonModeManager weatherPersonModeManager = null,
                            IActiveSessionManager activeSessionManager = null)
        {
            this.applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager));
            this.shellWindowManager = shellWindowManager ?? throw new ArgumentNullException(nameof(shellWindowManager));
            this.mediaClientLocator = mediaClientLocator;
            this.weatherPersonModeManager = weatherPersonModeManager;
            this.activeSessionManager = activeSessionManager;
        }

        #region IAppUIPackage

        /// <inheritdoc />
        public IContentSharingUIModule ContentSharingUIModule { get; private set; }

        /// <inheritdoc />
        public IWidgetUIModule WidgetUIModule { get; private set; }

        #endregion

        #region ReactNativePackageEx

        /// <inheritdoc />
        protected override IReadOnlyList<INativeModule> CreateNativeModules()
        {
            // One collaboration manager serves the content sharing module and the content sharing views. Its module
            // is the fuller of the two that script knows as the content sharing module (ContentSharingUIModule
            // is the other); the script events it listens to come through the package's own aggregator.
            collaborationManager = new CollaborationManager(Context, applicationManager, activeSessionManager,
                                                            shellWindowManager, weatherPersonModeManager);
            collaborationManager.Start();
            var contentSharingUIModule = new CollaborationUIModule(Context, collaborationManager, new Prism.Events.EventAggregator());
            ContentSharingUIModule = contentSharingUIModule;

            // The widget window and the annotation toolbar keep themselves out of content shares through the exclusion service.
            ServiceLocator<IContentShareWindowExclusionService>.Instance =
                ServiceLocator<IContentShareWindowExclusionService>.Instance ?? new ContentShareWindowExclusionService();

            var modules = new List<INativeModule>
            {
                contentSharingUIModule,
                new AnnotationUIModule(Context, applicationManager),
                new ShellUIModule(Context, shellWindowManager),
                new WebViewUIModule(Context),
                new TeleHealthUIModule(Context, applicationManager),
            };

            if (mediaClientLocator != null && weatherPersonModeManager != null)
            {
                var widgetUIModule = new WidgetUIModule(Context, applicationManager, (IWindowManager)shellWindowManager,
                                                        mediaClientLocator, weatherPersonModeManager);
                WidgetUIModule = widgetUIModule;
                modules.Add(widgetUIModule);
            }

            return modules;
        }

        /// <inheritdoc />
        public override IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            return new List<IViewManager>
            {
                new DragNDropViewManager(reactContext),
                new CollabboardWebViewManager(reactContext),
                new LiveReactionPanelViewManager(reactContext),
                new LiveReactionStripViewManager(reactContext),
                new ContentSharingViewManager(applicationManager, activeSessionManager, collaborationManager, weatherPersonModeManager),
            };
        }

        /// <inheritdoc />
        protected override void DestroyNativeModules()
        {
            collaborationManager?.Dispose();
        }

        #endregion
    }
}
