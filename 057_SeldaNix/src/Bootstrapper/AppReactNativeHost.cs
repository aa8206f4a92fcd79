using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SeldaNix.AppUI.WPF.DTOs;
using SeldaNix.Common.App.Utilities;
using SeldaNix.Exceptions;
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Managers;
using SeldaNix.ReactExtensions;
using ReactNative;
using ReactNative.Modules.Core;

namespace SeldaNix.Bootstrapper
{
    /// <inheritdoc cref="SeldaNix.ReactExtensions.ReactNativeHost" />
    /// <summary>
    /// React Native Host for browser app
    /// Manages Native Module injections and React Application invocation
    /// </summary>
    [Logger(Name = "ReactNativeHost")]
    internal class AppReactNativeHost : SeldaNix.ReactExtensions.ReactNativeHost
    {
        /// <summary>
        /// The views are created lazily, on first request, so ReactRootView controls are not built
        /// in the constructor.
        /// </summary>
        private readonly Lazy<List<(ReactRootView, string)>> auxViews;

        /// <summary>
        /// Logger instance
        /// </summary>
        private readonly ILogger Logger = new LazyLogger<AppReactNativeHost>();

        /// <summary>
        /// Registered native package entries
        /// </summary>
        private readonly List<NativePackageEntry> packages = new List<NativePackageEntry>();

        public AppReactNativeHost(string[] auxiliaryComponents)
        {
            // This runs before the lazy views are set up and reads JavaScriptMainModuleName and
            // the other overrides, so those overrides must not depend on fields set later in the
            // constructor.
            PrintReactNativeHostInfo();

            auxViews = new Lazy<List<(ReactRootView, string)>>(() =>
            {
                // Each auxiliary component name gets its own root view, in the order given; a null
                // array throws only when the views are first requested.
                return auxiliaryComponents.Select(component => (new ReactRootView(), component)).ToList();
            });
        }

        /// <summary>
        /// Check if the application is using a bundled version
        /// </summary>
        public bool IsBundled => GetIsBundled();

        /// <inheritdoc />
        /// <summary>
        /// React Module name
        /// </summary>
        public override string MainComponentName => "blue";

        /// <summary>        
        /// JS Main Module name
        /// </summary>
        /// <inheritdoc />
        public override string JavaScriptMainModuleName => "index.windows";

        /// <summary>
        /// JS Bundle File location
        /// </summary>
        /// <inheritdoc />
        public override string JavaScriptBundleFile => GetJavaScriptBundleFile();

        /// <inheritdoc />
        /// <summary>
        /// Decide if we need to use the developer mode
        /// </summary>
        public override bool UseDeveloperSupport => false;

        /// <summary>
        /// The same list is returned on every call, so callers share the views and any change they
        /// make to it.
        /// </summary>
        public override List<(ReactRootView, string)> GetAuxiliaryViews() => auxViews.Value;

        /// <inheritdoc />
        /// <summary>
        /// Returns configured react package collection
        /// </summary>
        public override List<IReactPackage> Packages => GetReactPackagesList();

        /// <summary>
        /// Apply current theme color to the bundle string
        /// </summary>
        /// <inheritdoc />
        protected override string ApplyChangesToBundle(string bundle)
        {
            // The current theme is written into the bundle text before it is loaded, so a theme
            // change needs the bundle reloaded to show.
            return ThemeManager.ApplyCurrentThemeInBundle(bundle);
        }

        /// <inheritdoc />
        /// <summary>
        /// Adds ReactPackage by name
        /// </summary>
        /// <param name="packageName">package name of the installed react module</param>
        /// <param name="package">module instance</param>
        /// <exception cref="ArgumentException">packageName must be set</exception>
        /// <exception cref="ArgumentNullException">package can not be null</exception>
        internal IReactPackage AddPackage(string packageName, IReactPackage package)
        {
            if (string.IsNullOrWhiteSpace(packageName))
                throw new ArgumentException("Package name is required");
            if (package == null)
                throw new ArgumentNullException(nameof(package));

            return AddPackage(new NativePackageEntry
            {
                PackageName = packageName,
                Package = package,
            });
        }

        /// <inheritdoc />
        /// <summary>
        /// Adds ReactPackage entry of a set of React modules
        /// </summary>
        /// <param name="packageEntry">bundle of react module extensions and assignment properties</param>
        /// <exception cref="ArgumentNullException">packageEntry can not be null</exception>
        internal IReactPackage AddPackage(NativePackageEntry packageEntry)
        {
            if (packageEntry == null)
                throw new ArgumentNullException(nameof(packageEntry));

            Logger.Trace($"Adding package[{packageEntry.PackageName}]...");
            // Duplicate names are accepted; lookups by name return the first entry added.
            packages.Add(packageEntry);
            return packageEntry.Package;
        }

        /// <inheritdoc />
        /// <summary>
        /// Query for a ReactPackage
        /// </summary>
        /// <param name="packageName">package name of the installed react module</param>
        /// <returns>react native package instance</returns>
        internal IReactPackage GetPackage(string packageName)
        {
            // The name match is culture-aware and case-sensitive; a missing name returns null.
            var pkgEntry = packages?.FirstOrDefault(p => string.Compare(packageName, p.PackageName, StringComparison.InvariantCulture) == 0);

            return pkgEntry?.Package;
        }

        /// <inheritdoc />
        /// <summary>
        /// Query for a ReactPackage
        /// </summary>
        /// <typeparam name="T">object type to query</typeparam>
        /// <returns>react native package instance filtered by type</returns>
        internal T GetPackage<T>()
        {
            if (packages == null || packages.Count == 0)
            {
                return default(T);
            }

            foreach (NativePackageEntry packageEntry in packages)
            {
                // This returns the first registered package assignable to T, so registration order
                // decides which one wins when several match.
                if (packageEntry.Package is T result) // casting if it's compatible with type
                {
                    return result;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Dispose all native added native packages
        /// </summary>
        internal void DisposePackages()
        {
            if (packages == null)
            {
                return;
            }

            foreach (var packageEntry in packages)
            {
                // Null entries and packages that are not disposable are skipped; the list is not
                // cleared, so calling this twice disposes the packages twice.
                if (packageEntry?.Package is IDisposable pkgItem)
                {
                    pkgItem.Dispose();
                }
            }
        }

        /// <summary>
        /// Dump useful debugging info on each startup
        /// </summary>
        private void PrintReactNativeHostInfo()
        {
            Logger.Info($"React ComponentName[{MainComponentName}]");
            Logger.Info($"React {nameof(JavaScriptMainModuleName)}[{JavaScriptMainModuleName}]");
            Logger.Info($"React Bundled[{IsBundled}]");
            Logger.Info($"React DeveloperSupport[{UseDeveloperSupport}]");
        }

        /// <summary>
        /// Check if a bundle file reference is set and return true 
        /// </summary>
        /// <returns>true if a bundle reference is set in the setting file</returns>
        private static bool GetIsBundled() => true;

        /// <summary>
        /// Validate js bundle file. 
        /// Throws an exception in case of any failure to prevent application from starting up.
        /// </summary>
        /// <param name="bundleFilename">JS bundle file path</param>
        private void ValidateJavaScriptBundleFile(string bundleFilename)
        {
            if (string.IsNullOrEmpty(bundleFilename) || string.IsNullOrWhiteSpace(bundleFilename))
            {
                Logger.Error("The application bundle reference location is empty...");
                throw new ApplicationBundleException("No application bundle was specified!");
            }

            // ~ Check for invalid characters in the path
            // ~ Finding characters that are illegal in path names in Windows: http://msdn.microsoft.com/en-us/library/windows/desktop/aa365247(v=vs.85).aspx

            if (bundleFilename.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                Logger.Error("The application bundle reference location is invalid...");
                throw new ApplicationBundleException("An invalid application bundle reference was specified");
            }
            // ~ Check for not allowed characters and file name
            // ~ Reference: http://msdn.microsoft.com/en-us/library/windows/desktop/aa365247(v=vs.85).aspx
            // ~ Check if file exists and has a valid length greater than zero 

            FileInfo bundleInfo;

            try
            {
                // The FileInfo constructor fails on malformed or inaccessible paths; each failure
                // is wrapped so startup fails with one exception type.
                bundleInfo = new FileInfo(bundleFilename);
            }
            catch (System.Security.SecurityException ex)
            {
                Logger.Error($"The application bundle reference location is not accessible with error: {ex.Message}");
                throw new ApplicationBundleException("Application bundle is not accessible", ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.Error($"The application bundle reference location is not accessible with error: {ex.Message}");
                throw new ApplicationBundleException("Application bundle is not accessible", ex);
            }
            catch (PathTooLongException ex)
            {
                Logger.Error("The application bundle reference location is too long...");
                throw new ApplicationBundleException("An invalid application bundle was specified", ex);
            }
            catch (NotSupportedException ex)
            {
                Logger.Error("The application bundle reference location is invalid...");
                throw new ApplicationBundleException("An invalid application bundle was specified", ex);
            }
            catch (Exception ex)
            {
                Logger.Error("The application bundle reference location is invalid...");
                throw new ApplicationBundleException("An invalid application bundle was specified", ex);
            }

            if (!bundleInfo.Exists)
            {
                Logger.Error("The application bundle reference does not exist...");
                throw new ApplicationBundleException("Application bundle was not found");
            }

            // A zero-length bundle is rejected because it cannot start the UI.
            if (bundleInfo.Length <= 0)
            {
                Logger.Error("The application bundle is empty...");
                throw new ApplicationBundleException("Application bundle is empty");
            }
        }

        /// <summary>
        /// Return the bundle reference based on the default location
        /// </summary>
        /// <returns></returns>
        private string GetJavaScriptBundleFile()
        {
            // The path is rebuilt and checked on each read of JavaScriptBundleFile, so a bundle
            // removed at runtime makes the next read throw.
            string jsBundleLocation = AppDomain.CurrentDomain.BaseDirectory + "\\ReactAssets/index.windows.bundle";

            // The path may include user folders, so it is masked before logging.
            Logger.Info(
                $"The JavaScript bundle reference: [{ObfuscationHelper.ObfuscateSensitiveValues(jsBundleLocation)}]");

            ValidateJavaScriptBundleFile(jsBundleLocation);

            return jsBundleLocation;
        }

        /// <summary>
        /// Returns full collection of React Packages configured
        /// </summary>
        /// <returns>List of react packages</returns>
        private List<IReactPackage> GetReactPackagesList()
        {
            if (packages == null || packages.Count == 0)
                return new List<IReactPackage>();

            // Entries with a null package are dropped, so the host never receives a null package.
            var result = packages
                .Where(packageEntry => packageEntry?.Package != null)
                .Select(packageEntry => packageEntry.Package).ToList();

            return result;
        }
    }
}
