// Stand-in for Prism.Unity.PrismApplication (Prism library, not served by any registry): a plain WPF
// application base that builds the Unity container, the event aggregator and the modules, then the
// shell, as 014's App overrides it.
using System;
using System.Windows;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;

namespace Prism.Unity
{
    /// <summary>
    /// A WPF application that on startup registers types, loads its modules and creates its shell.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        private UnityContainerExtension containerExtension;

        /// <summary>
        /// The container, set from the start of <see cref="Initialize"/>.
        /// </summary>
        public IContainerProvider Container => containerExtension;

        /// <summary>
        /// Builds the container with the event aggregator and module catalog, calls
        /// <see cref="RegisterTypes"/>, <see cref="ConfigureModuleCatalog"/> and <see cref="CreateShell"/>,
        /// initializes the modules, then calls <see cref="OnInitialized"/>.
        /// </summary>
        public virtual void Initialize()
        {
            containerExtension = new UnityContainerExtension();
            var moduleCatalog = new ModuleCatalog();
            containerExtension.RegisterInstance<IEventAggregator>(new EventAggregator());
            containerExtension.RegisterInstance<IModuleCatalog>(moduleCatalog);
            containerExtension.RegisterInstance<IContainerProvider>(containerExtension);
            containerExtension.RegisterInstance<IContainerRegistry>(containerExtension);

            RegisterTypes(containerExtension);
            ConfigureModuleCatalog(moduleCatalog);

            Window shell = CreateShell();
            if (shell != null)
            {
                MainWindow = shell;
            }

            foreach (Type moduleType in moduleCatalog.Modules)
            {
                var module = (IModule)containerExtension.Resolve(moduleType);
                module.RegisterTypes(containerExtension);
                module.OnInitialized(containerExtension);
            }

            OnInitialized();
        }

        /// <summary>
        /// Runs <see cref="Initialize"/> once WPF has started.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Initialize();
        }

        /// <summary>
        /// Registers the application's types.
        /// </summary>
        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        /// <summary>
        /// Adds the application's modules.
        /// </summary>
        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        /// <summary>
        /// Creates the main window.
        /// </summary>
        protected abstract Window CreateShell();

        /// <summary>
        /// Called last in <see cref="Initialize"/>; shows the main window.
        /// </summary>
        protected virtual void OnInitialized()
        {
            MainWindow?.Show();
        }
    }
}
