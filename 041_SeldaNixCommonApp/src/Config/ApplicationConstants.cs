namespace SeldaNix.Common.App.Config
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using Exceptions;

    public static class ApplicationConstants
    {
        #region Public Properties

        /// <summary>
        /// Name of the company
        /// </summary>
        public static string CompanyName => "SeldaNix";

        /// <summary>
        /// Name of the product
        /// </summary>
        public static string ProductName => "SeldaNix";

        /// <summary>
        /// Fully path of the application
        /// e.g. D:\seldanix\SeldaNixWin.exe
        /// </summary>
        public static string AppPath => GetAppPath();

        /// <summary>
        /// Application directory where application files (e.g. executable) are available
        /// e.g. D:\seldanix
        /// </summary>
        public static string AppDirectory => GetAppDirectory();

        /// <summary>
        /// Application file name
        /// e.g. Seldanix.exe
        /// </summary>
        public static string AppFileName => GetAppFileName();

        /// <summary>
        /// Name of the application
        /// e.g. Seldanix
        /// </summary>
        public static string AppName => GetAppName();

        /// <summary>
        /// Shortcut to application
        /// e.g. Seldanix.lnk
        /// </summary>
        public static string AppShortcut => GetAppShortcut();

        /// <summary>
        /// RelativeBaseDataPath :
        ///  CompanyA\ProductA
        /// </summary>
        public static string RelativeBaseDataPath => GetRelativeBaseDataPath();

        /// <summary>
        /// BaseDataPath is the path for storing application data (e.g. logs, reports etc.) for an user.
        /// Windows has two types of BaseDataPath
        ///  1) User specific
        ///     C:\Users\{UserName}\AppData\Local\CompanyA\ProductA\
        ///  2) Shared 
        ///     C:\ProgramData\CompanyA\ProductA\
        ///     
        /// In this API, we'll be referring 
        ///  1) As a replacement for existing BaseDataPath; ref for API: <see cref="BaseDataPath"/>
        ///  2) As a replacement for existing SharedDataPath; ref for API: <see cref="BaseDataPathForMachine"/>
        /// </summary>
        public static string BaseDataPath => GetBaseDataPath();

        /// <summary>
        /// This is the BaseDataPath used by all users
        /// e.g. C:\ProgramData\{CompanyName}\{ProductName}\
        /// see <see cref="BaseDataPath"/> for more details
        /// </summary>
        public static string BaseDataPathForMachine => GetBaseDataPathForMachine();

        /// <summary>
        /// This is base path where application stores async storage & its related data
        /// e.g. C:\Users\{UserName}\AppData\Local\{CompanyName}\{ProductName}\{Version}
        /// </summary>
        public static string BaseStoragePath => GetBaseStoragePath();

        /// <summary>
        /// Application storage path 
        /// e.g. C:\Users\{UserName}\AppData\Local\{CompanyName}\{ProductName}\{Version}\AsyncStorage
        /// </summary>
        public static string StoragePath => GetStoragePath();

        /// <summary>
        /// Application Storage Key File
        /// e.g. C:\Users\{UserName}\AppData\Local\{CompanyName}\{ProductName}\{Version}\storage.key
        /// </summary>
        public static string StorageKeyPath => GetStorageKeyPath();

        /// <summary>
        /// This is the path to store the logs for user. Each user (e.g. Admin, Guest etc.) will maitain their 
        /// own log files without overwriting the logs for other users. 
        /// e.g. C:\Users\{UserName}\AppData\Local\{CompanyName}\{ProductName}\Logs
        /// </summary>
        public static string BaseLogPath => GetBaseLogPath();

        /// <summary>
        /// In above example, <see cref="BaseLogPath"/>, we use per user based path. In some scenarios, we 
        /// need to use single log file for all users available. Such log files can be stored for example in following path
        /// e.g. C:\ProgramData\{CompanyName}\{ProductName}\Logs
        /// </summary>
        public static string BaseLogPathForMachine => GetBaseLogPathForMachine();

        /// <summary>
        /// ContentCapturer path.
        /// If the new version of the ContentCapture is available then this API will
        /// return new path of the new version of the ContentCapture.
        /// Else it'll return the application directory.
        /// </summary>
        public static string ContentCapturerPath => GetContentCapturerPath();

        /// <summary>
        /// WWW asset path
        /// e.g. D:\seldanix\Assets\www
        /// </summary>
        public static string WWWResourcesPath => GetWWWResourcesPath();

        /// <summary>
        /// CrashDump path.
        /// CrashDump path will be User specific path (e.g. C:\Users\{UserName}\AppData\Local\{CompanyName}\{ProductName}\Crash)
        /// e.g. C:\Users\{UserName}\AppData\Local\{CompanyName}\{ProductName}\Crash
        /// </summary>
        public static string CrashDumpPath => GetCrashDumpPath();

        public static string BaseResourcePath => GetBaseResourcePath();

        public static string StorageFolderName => "AsyncStorage";

        public static string StorageKeyFileName => "storage.key";

        /// <summary>
        /// Application version
        /// </summary>
        public static Version AppVersion => GetAppVersion();

        /// <summary>
        /// File version information of the application
        /// </summary>
        public static FileVersionInfo AppFileVersion => GetAppFileVersion();

        /// <summary>
        /// Product version of the application
        /// </summary>
        public static string ProductVersion => GetAppProductVersion();

        /// <summary>
        /// Tells whether application runs in debug mode
        /// </summary>
        public static bool IsDebugMode => GetIsDebugMode();

        /// <summary>
        /// Tells whether application runs in bundle mode
        /// </summary>
        public static bool IsBundleMode => GetIsBundleMode();

        /// <summary>
        /// Path of the SeldaNix configuration file
        /// </summary>
        public static string SeldaNixConfigurationPath => GetSeldaNixConfigurationPath();

        /// <summary>
        /// User agent of the application
        /// </summary>
        public static string UserAgent => GetUserAgent();

        #endregion // Public Properties

        #region Private Members

        private static string appPath;
        private static string appDirectory;
        private static string appFileName;
        private static string appName;
        private static string appShortcut;
        private static string baseDataPath;
        private static string baseLogPath;
        private static string baseLogPathForMachine;
        private static string baseResourcePath;
        private static string crashDumpPath;

        private static Version assemblyVersion;
        private static FileVersionInfo appFileVersion;
        private static string productVersion;

        private static string seldaNixConfigPath;
        #endregion // Private Members

        #region Public Initialization

        public static void Initialize()
        {
            // This will create the base data and base log path
            // if it doesn't exist
            CreateBaseDataPath();
            CreateBaseLogPath();
        }

        public static string CreateBaseDataPath()
        {
            try
            {
                var baseDataPath = new DirectoryInfo(GetBaseDataPath());
                if (!baseDataPath.Exists)
                {
                    baseDataPath.Create();
                }
                return baseDataPath.FullName;
            }
            catch (Exception)
            {
                // Validation: We're temporarily suppressing the failure to create data path
            }

            return String.Empty;
        }

        public static string CreateBaseLogPath()
        {
            try
            {
                var baseLogPath = new DirectoryInfo(GetBaseLogPath());
                if (!baseLogPath.Exists)
                {
                    baseLogPath.Create();
                }
                return baseLogPath.FullName;
            }
            catch (Exception)
            {
                // Validation: We're temporarily suppressing the failure to create log path
            }

            return string.Empty;
        }

        #endregion // Public Initialization

        #region Private APIs

        private static string GetWWWResourcesPath()
        {
            return Path.Combine(AppDirectory, "Assets\\www");
        }

        /// <summary>
        /// Returns application full path
        /// eg. D:\seldanix\seldanix.exe
        /// </summary>
        /// <returns>Full path of the application</returns>
        private static string GetAppPath()
        {
            // If we've already retrieved path of the 
            // application then avoid recalculation
            if (!String.IsNullOrEmpty(appPath))
            {
                return appPath;
            }

            // If not retrieved then get new path
            var tempAppPath = Assembly.GetEntryAssembly()?.Location ?? String.Empty;
            if (String.IsNullOrEmpty(tempAppPath))
            {
                throw new ApplicationConstantsException("Unable to get application path");
            }
            appPath = Path.GetFullPath(tempAppPath);
            return appPath;
        }

        /// <summary>
        /// Returns application directory
        /// eg. D:\seldanix
        /// </summary>
        /// <returns>Application directory</returns>
        private static string GetAppDirectory()
        {
            // If we've already retrieved directory of 
            // application then avoid recalculation
            if (!String.IsNullOrEmpty(appDirectory))
            {
                return appDirectory;
            }

            // If not retrieved then get new application directory
            var tempAppDirectory = Path.GetDirectoryName(GetAppPath());
            if (String.IsNullOrEmpty(tempAppDirectory))
            {
                throw new ApplicationConstantsException("Unable to get application directory");
            }
            appDirectory = Path.GetFullPath(tempAppDirectory);
            return appDirectory;
        }

        /// <summary>
        /// Returns application filename
        /// eg. seldanix.exe
        /// </summary>
        /// <returns>Application filename</returns>
        private static string GetAppFileName()
        {
            // If we've already retrieved application filename 
            // then avoid recalculation
            if (!String.IsNullOrEmpty(appFileName))
            {
                return appFileName;
            }

            // Retrieve application filename
            var tempAppFileName = Path.GetFileName(GetAppPath());
            if (String.IsNullOrEmpty(tempAppFileName))
            {
                throw new ApplicationConstantsException("Unable to get application filename");
            }
            appFileName = tempAppFileName;
            return appFileName;
        }

        /// <summary>
        /// Returns application name
        /// eg. seldanix
        /// </summary>
        /// <returns>Application name</returns>
        private static string GetAppName()
        {
            // If we've already retrieved application name 
            // then avoid recalculation
            if (!String.IsNullOrEmpty(appName))
            {
                return appName;
            }

            // If not retrieved then get application name
            var tempAppName = Path.GetFileNameWithoutExtension(GetAppPath());
            if (String.IsNullOrEmpty(tempAppName))
            {
                throw new ApplicationConstantsException("Unable to get application name");
            }
            appName = tempAppName;
            return appName;
        }

        /// <summary>
        /// Returns shortcut to application
        /// eg. seldanix.lnk
        /// </summary>
        /// <returns>Shortcut to application</returns>
        private static string GetAppShortcut()
        {
            // If we've already retrieved application shortcut 
            // then avoid recalculation
            if (!String.IsNullOrEmpty(appShortcut))
            {
                return appShortcut;
            }

            appShortcut = $"{GetAppName()}.lnk";
            return appShortcut;
        }

        /// <summary>
        /// Returns user based path for the application data (e.g. Aysnc, Cache, Logs etc.)
        /// Machine path may not be writable depending on privilege of User. We take user path
        /// for storing such application data. 
        /// eg. C:\Users\{UserName}\AppData\Local\CompanyName\ProductName
        /// </summary>
        /// <returns>Base data path</returns>
        private static string GetBaseDataPath()
        {
            // If we've already retrieved the data path
            // then avoid recalculation.
            if (!String.IsNullOrEmpty(baseDataPath))
            {
                return baseDataPath;
            }

            // If we've not retrieved the data path, calculate 
            // the base data path based on neccessary data and
            // cache for future reference.
            var tempBaseDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GetRelativeBaseDataPath());
            if (String.IsNullOrEmpty(tempBaseDataPath))
            {
                throw new ApplicationConstantsException("Unable to get application base data path");
            }
            baseDataPath = Path.GetFullPath(tempBaseDataPath);
            return baseDataPath;
        }

        /// <summary>
        /// Returns relative base data path
        /// eg. CoampanyA\ProductA
        /// </summary>
        /// <returns>Relative base data path</returns>
        private static string GetRelativeBaseDataPath()
        {
            return Path.Combine(CompanyName, ProductName);
        }

        /// <summary>
        /// Returns user based path for the application to store logs files
        /// This path is relative to base data path.
        /// eg. C:\Users\{UserName}\AppData\Local\CompanyName\ProductName\Logs
        /// </summary>
        /// <returns>Base log path</returns>
        private static string GetBaseLogPath()
        {
            // If we've already retrieved the log base path
            // then avoid recalculation.
            if (!String.IsNullOrEmpty(baseLogPath))
            {
                return baseLogPath;
            }

            // If we've not retrieved the log base path then calculate 
            // the log base path based on neccessary data and cache
            // the path for future reference.
            var tempBaseLogPath = Path.Combine(GetBaseDataPath(), "Logs");
            if (String.IsNullOrEmpty(tempBaseLogPath))
            {
                throw new ApplicationConstantsException("Unable to get application base log path");
            }
            baseLogPath = Path.GetFullPath(tempBaseLogPath);
            return baseLogPath;
        }

        /// <summary>
        /// Returns machine based path for the application to store logs file
        /// This pull is relative base data path for machine.
        /// eg. C:\ProgramData\CompanyName\ProductName\Logs
        /// </summary>
        /// <returns>Base log path common for machine</returns>
        private static string GetBaseLogPathForMachine()
        {
            // If we've already retrieved the common path for machine
            // then avoid recalculation.
            if (!String.IsNullOrEmpty(baseLogPathForMachine))
            {
                return baseLogPathForMachine;
            }

            // If we've not retrieved the common path for machine then calculate 
            // base log path based on neccessary data and cache
            // the path for future reference.
            var tempBaseLogPathForMachine = Path.Combine(GetBaseDataPathForMachine(), "Logs");
            if (String.IsNullOrEmpty(tempBaseLogPathForMachine))
            {
                throw new ApplicationConstantsException("Unable to get application base log path for machine");
            }
            baseLogPathForMachine = Path.GetFullPath(tempBaseLogPathForMachine);
            return baseLogPathForMachine; 
        }

        /// <summary>
        /// Returns machine based path for the application
        /// eg. C:\ProgramData\CompanyName\ProductName
        /// </summary>
        /// <returns>Common base path for machine</returns>
        private static string GetBaseDataPathForMachine()
        {
            var baseDataPathForMachine = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), GetRelativeBaseDataPath());
            if (String.IsNullOrEmpty(baseDataPathForMachine))
            {
                throw new ApplicationConstantsException("Unable to get application program data path");
            }
            return Path.GetFullPath(baseDataPathForMachine);
        }

        /// <summary>
        /// Returns user based path for the application to to crash dump files 
        /// This path is relative to base data path for user.
        /// eg. C:\Users\{UserName}\AppData\Local\CompanyName\ProductName\Crash
        /// </summary>
        /// <returns>Base crash dump path</returns>
        private static string GetCrashDumpPath()
        {
            // If we've already retrieved the crash dump path
            // then avoid recalculation.
            if (!String.IsNullOrEmpty(crashDumpPath))
            {
                return crashDumpPath;
            }

            // If we've not retrieved the crash dump path, calculate 
            // new crash dump path based on neccessary data and cache
            // the path for future reference.
            var tempCrashDumpPath = Path.Combine(GetBaseDataPath(), "Crash");
            if (String.IsNullOrEmpty(tempCrashDumpPath))
            {
                throw new ApplicationConstantsException("Unable to get application crash dump path");
            }
            crashDumpPath = Path.GetFullPath(tempCrashDumpPath);
            return crashDumpPath;
        }

        private static string GetBaseResourcePath()
        {
            if (!String.IsNullOrEmpty(baseResourcePath))
            {
                return baseResourcePath;
            }

            var tempBaseResourcePath = Path.Combine(GetAppDirectory(), "Assets");
            if (String.IsNullOrEmpty(tempBaseResourcePath))
            {
                throw new ApplicationConstantsException("Unable to get application base resource path");
            }

            baseResourcePath = Path.GetFullPath(tempBaseResourcePath);
            return baseResourcePath;
        }

        /// <summary>
        /// Returns application version
        /// eg. 2.22.33.2404
        /// </summary>
        /// <returns>App version</returns>
        private static Version GetAppVersion()
        {
            // If we've already retrieved the app version
            // then we'll send cached version (avoid recalcualting)
            if (null != assemblyVersion)
            {
                return assemblyVersion;
            }
            // Else, we'll retrieve the version from Assembly and return it
            assemblyVersion = Assembly.GetEntryAssembly().GetName().Version;
            return assemblyVersion;
        }

        /// <summary>
        /// Returns file version for the app
        /// </summary>
        /// <returns>App File Version</returns>
        private static FileVersionInfo GetAppFileVersion()
        {
            // If we've already retrieved the app file version
            // then we'll send cached version (avoid recalcualting)
            if (null != appFileVersion)
            {
                return appFileVersion;
            }
            // Else, we'll retrieve the file version info from file and return it
            appFileVersion = FileVersionInfo.GetVersionInfo(GetAppPath());
            return appFileVersion;
        }

        /// <summary>
        /// Returns application product version
        /// </summary>
        /// <returns>App product version</returns>
        private static string GetAppProductVersion()
        {
            // If we've already retrieved the product version
            // then avoid recalculation
            if (!String.IsNullOrEmpty(productVersion))
            {
                return productVersion;
            }

            // If we've not retrieved the product version then calculate 
            // the product version from file path and cache it to avoid 
            // recalculation
            productVersion = GetAppFileVersion().ProductVersion;
            return productVersion;
        }

        /// <summary>
        /// Retrieves value which tells wether Application is Debug mode
        /// or Release mode
        /// </summary>
        /// <returns>
        /// true - indicates debug mode
        /// false - indicates release mode
        /// </returns>
        private static bool GetIsDebugMode()
        {
            #if DEBUG
            return true;
            #else
            return false;
            #endif
        }

        private static bool GetIsBundleMode()
        {
            return false;
        }

        /// <summary>
        /// Returns path for SeldaNix configuration, checked in following order
        /// e.g. C:\Users\{UserName}\.seldanix - is configuration file used by CLI application
        /// e.g. C:\Users\{UserName}\AppData\Local\CompanyName\.seldanix - is common configuration file generated by MSI installer
        /// e.g. C:\Users\{UserName}\AppData\Local\CompanyName\ProductName\.seldanix - is only copy of domain config file
        /// e.g. {AppDirectory}\.seldanix - is configuration file bundled with application
        /// </summary>
        /// <returns>SeldaNix configuration path</returns>
        private static string GetSeldaNixConfigurationPath()
        {
            // We might have cached value of the configuration path, if it's available
            // then return cached value
            if (!String.IsNullOrEmpty(seldaNixConfigPath))
            {
                return seldaNixConfigPath;
            }

            try
            {
                // Check if we have configuration file under user profile (e.g. C:\Users\{UserName}\.seldanix)
                // Configuration could already be populated by following scenarios
                //    1) User may have configured the configuration file from CLI (e.g. ralsatix account update)
                //    2) User may have configured the configuration file in debug mode
                //    3) QA may have configured configuration file with domain whitelist information
                var seldaNixConfigurationPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".seldanix");
                if (new FileInfo(seldaNixConfigurationPath).Exists)
                {
                    seldaNixConfigPath = seldaNixConfigurationPath;
                    return seldaNixConfigPath;
                }

                // Check if we have configuration file under AppData (e.g. C:/Users/{UserName}/AppData/Local/CompanyName)
                // Configuration file could be already populated in AppData by following scenarios
                //    1) MSI installer would have populated the configuration file during installation
                //    2) Application would have found the configuration for the domain
                //    3) User may have moved configuration information from CLI location to AppData
                seldaNixConfigurationPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CompanyName);
                seldaNixConfigurationPath = Path.Combine(seldaNixConfigurationPath, ".seldanix");
                if (new FileInfo(seldaNixConfigurationPath).Exists)
                {
                    seldaNixConfigPath = seldaNixConfigurationPath;
                    return seldaNixConfigPath;
                }

                // We know that configuration file is not available in AppData (e.g. C:/Users/{UserName}/AppData/Local/CompanyName)
                // Check if we have configuration file path configured Base Data Path, this would be path used by SeldaNix application
                //    1) Application may have found the domain specific configuration file, but might not have moved to AppData
                //    2) Application may have found the domain specific configuration file, but might not have been able to move/write to Data Path
                seldaNixConfigurationPath = Path.Combine(GetBaseDataPath(), ".seldanix");
                if (new FileInfo(seldaNixConfigurationPath).Exists)
                {
                    seldaNixConfigPath = seldaNixConfigurationPath;
                    return seldaNixConfigPath;
                }

                // We know that configuration file is not available in AppData (e.g. C:/Users/{UserName}/AppData/Local/CompanyName)
                // We know that configuration file is not availablein Base Data Path (e.g. C:/Users/{UserName}/AppData/Local/CompanyName/<<ProductName>>)
                // This could be custom install (AND) application might not have found the domain restricted configuration under base data path
                // As a last attempt, we'll check seldanix configuration at AppDirectory (e.g. C:/Program Files/RALSATIX/App)
                //    1) QA or DEV might have bundled .seldanix configuration with application
                //    2) User might have configured .seldanix under AppDirectory
                //    3) MSI CustomInstall might have bundled .seldanix under AppDirectory
                seldaNixConfigurationPath = Path.Combine(GetAppDirectory(), ".seldanix");
                if (new FileInfo(seldaNixConfigurationPath).Exists)
                {
                    seldaNixConfigPath = seldaNixConfigurationPath;
                    return seldaNixConfigPath;
                }
            }
            catch (Exception)
            {
                // Validation: Failing to open configuration file is non-fatal for the application
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns path for ContentCapturer
        /// </summary>
        /// <returns>ContentCapturer path</returns>
        private static string GetContentCapturerPath()
        {
            string[] filesToCopy =
            {
                "ralsatixAppCapture32.exe",
                "ralsatixAppCapture64.exe",
                "ralsatixAppCaptureDll32.dll",
                "ralsatixAppCaptureDll64.dll",
                "ralsatixWinGfx.dll"
            };

            try
            {
                var assemblyVersion = GetAppVersion();

                var appPathRoot = Directory.GetParent(AppDirectory).ToString();
                var newVersion = $"app-{assemblyVersion.Major}.{assemblyVersion.Minor}.{assemblyVersion.Build}";

                string NewVersionPath = Path.Combine(appPathRoot, newVersion);

                if (File.Exists(Path.Combine(NewVersionPath, filesToCopy[0])) &&
                    File.Exists(Path.Combine(NewVersionPath, filesToCopy[1])) &&
                    File.Exists(Path.Combine(NewVersionPath, filesToCopy[2])) &&
                    File.Exists(Path.Combine(NewVersionPath, filesToCopy[3])) &&
                    File.Exists(Path.Combine(NewVersionPath, filesToCopy[4])))
                {
                    return NewVersionPath;
                }

                return AppDirectory;
            }
            catch (Exception)
            {
                return AppDirectory;
            }
        }

        private static string GetUserAgent()
        {
            return @"Blue Win/" + GetAppVersion()?.ToString();
        }

        /// <summary>
        /// Returns BaseStoragePath which is concatenation of BaseDataPath and ProductVersion
        /// e.g. C:/Users/{UserName}/AppData/Local/CompanyName/ProductName/2.37.0.1075
        /// </summary>
        /// <returns>Base Storage Path</returns>
        private static string GetBaseStoragePath()
        {
            return Path.Combine(GetBaseDataPath(), GetAppProductVersion());
        }

        /// <summary>
        /// Returns StoragePath which is concatenation of BaseStoragePath and StorageFolderName
        /// e.g. C:/Users/{UserName}/AppData/Local/CompanyName/ProductName/2.37.0.1075/AsyncStorage
        /// </summary>
        /// <returns>Storage Path</returns>
        private static string GetStoragePath()
        {
            return Path.Combine(GetBaseStoragePath(), StorageFolderName);
        }

        /// <summary>
        /// Returns StorageKeyPath which is concatenation of BaseStoragePath and storage key file name
        /// e.g. C:/Users/{UserName}/AppData/Local/CompanyName/ProductName/2.37.0.1075/storage.key
        /// </summary>
        /// <returns>Storage Key file Path</returns>
        private static string GetStorageKeyPath()
        {
            return Path.Combine(GetBaseStoragePath(), StorageKeyFileName);
        }

        #endregion // Private APIs
    }
}
