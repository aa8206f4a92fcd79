using System;
using System.Collections.Generic;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.ApplicationCore.Modules;
using SeldaNix.ReactExtensions.Abstract;
using ReactNative.Bridge;

namespace SeldaNix.ApplicationCore
{
    /// <summary>
    /// Hands the application core modules to the React host: application, file system, file upload,
    /// shortcut, system and active session. The application manager comes from the application; the
    /// active session manager belongs to the package, so other packages can be given it.
    /// </summary>
    public sealed class ApplicationCorePackage : ReactNativePackageEx, IApplicationCorePackage
    {
        private readonly IApplicationManager applicationManager;
        private readonly List<INativeModule> modules = new List<INativeModule>();

        public ApplicationCorePackage(IApplicationManager applicationManager)
        {
            this.applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), "The application manager argument is required!");
        }

        public IActiveSessionManager ActiveSessionManager { get; } = new ActiveSessionManager();

        public IApplicationManagerModule ApplicationModule { get; private set; }

        /// <summary>
        /// This package holds no window manager module; the application's window modules are added by their own packages.
        /// </summary>
        public IWindowManagerModule WindowModule => null;

        public IShortcutManagerModule ShortcutManagerModule { get; private set; }

        public ISystemManagerModule SystemManagerModule { get; private set; }

        public IFileSystemManagerModule FileSystemManagerModule { get; private set; }

        protected override IReadOnlyList<INativeModule> CreateNativeModules()
        {
            var applicationModule = new ApplicationManagerModule(Context, applicationManager);
            var fileSystemModule = new FileSystemManagerModule(Context);
            var shortcutModule = new ShortcutManagerModule(Context);
            var systemModule = new SystemManagerModule(Context);

            ApplicationModule = applicationModule;
            FileSystemManagerModule = fileSystemModule;
            ShortcutManagerModule = shortcutModule;
            SystemManagerModule = systemModule;

            modules.Clear();
            modules.Add(applicationModule);
            modules.Add(fileSystemModule);
            modules.Add(new FileUploadManagerModule(Context));
            modules.Add(shortcutModule);
            modules.Add(systemModule);
            modules.Add(new ActiveSessionModule(Context, ActiveSessionManager));
            return modules.ToArray();
        }

        protected override void DestroyNativeModules()
        {
            foreach (var module in modules)
            {
                (module as IDisposable)?.Dispose();
            }

            modules.Clear();
        }
    }
}
