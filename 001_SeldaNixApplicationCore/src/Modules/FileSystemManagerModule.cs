/*
 * Exposes file system operations to the React Native JavaScript side as promise-based bridge
 * methods, each delegating to an IFileSystemManager and then resolving or rejecting the promise.
 * The manager is either built by the module, which then disposes it on destroy, or supplied by the
 * caller, who keeps ownership and can replace it through the FileSystemManager property only
 * before the module is initialized or destroyed. Write failures go through RejectPromise, which
 * adds the file path to the exception's Data, maps the exception type to a FileSystemErrorCode by
 * name, and rejects with that code as a string. The other failing methods reject with the raw
 * exception, and a null promise throws because there is nothing to report through.
 */
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Exceptions;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions.Interfaces;
using ReactNative.Bridge;
using System;
using System.Collections.Generic;
using static System.Environment;

namespace SeldaNix.ApplicationCore.Modules
{
    /// <summary>
    /// Simplifies the process of interacting with the file system
    /// (such as showing save/open file dialogs, etc.).
    /// </summary>
    public class FileSystemManagerModule : ReactNativeModuleEx, IFileSystemManagerModule
    {
        /// <summary>
        /// Taken by SetFileSystemManager and DestroyModule so the manager reference and its
        /// ownership flag change together.
        /// </summary>
        private readonly object objectLocker = new object();

        /// <summary>
        /// Used by the write and directory methods to record a failure before the promise is
        /// rejected, and by the life-cycle overrides.
        /// </summary>
        private readonly ILogger logger = new LazyLogger<FileSystemManagerModule>();

        /// <summary>
        /// Set to null by DestroyModule, so the bridge methods expect a live module.
        /// </summary>
        private IFileSystemManager fileSystemManager;

        /// <summary>
        /// True only when this module created the manager itself; DestroyModule reads it to decide
        /// whether to dispose.
        /// </summary>
        private bool shouldDisposeDependency;

        /// <summary>
        /// Module-owned path: the manager is created here and marked for disposal when the module
        /// is destroyed.
        /// </summary>
        public FileSystemManagerModule(ReactContext reactContext)
            : base(reactContext)
        {
            // initialize the dependencies inside the module
            this.fileSystemManager = new FileSystemManager();
            this.shouldDisposeDependency = true;
        }

        /// <summary>
        /// Injection path: shouldDisposeDependency keeps its default of false, so the caller stays
        /// responsible for disposing the manager.
        /// </summary>
        public FileSystemManagerModule(ReactContext reactContext, IFileSystemManager dependency)
            : base(reactContext)
        {
            this.fileSystemManager = dependency
                                     ?? throw new ArgumentNullException(
                                            paramName: nameof(dependency),
                                            message: "Failed to create file system manager module");
        }

        #region Properties

        /// <summary>
        /// The JavaScript side finds the module under this string, so changing it breaks those
        /// callers.
        /// </summary>
        public override string Name
        {
            get
            {
                return "FileSystemManagerNativeComponent";
            }
        }

        /// <summary>
        /// The getter may return null after destroy; the setter goes through SetFileSystemManager
        /// and its life-cycle checks.
        /// </summary>
        public IFileSystemManager FileSystemManager
        {
            get
            {
                return this.fileSystemManager;
            }

            set
            {
                this.SetFileSystemManager(value);
            }
        }

        #endregion

        #region Life-Cycle

        public override void OnResume()
        {
            this.logger.Trace("Resuming module...");

            base.OnResume();
        }

        public override void OnSuspend()
        {
            this.logger.Trace("Suspending module...");

            base.OnSuspend();
        }

        /// <summary>
        /// The manager is disposed only when this module owns it and its concrete type is
        /// FileSystemManager; any other implementation is just dropped.
        /// </summary>
        protected override void DestroyModule()
        {
            this.logger.Info("Destroying module...");

            lock (this.objectLocker)
            {
                if (this.shouldDisposeDependency
                    && this.fileSystemManager != null)
                {
                    (this.fileSystemManager as FileSystemManager)?.Dispose();
                }

                this.fileSystemManager = null;
            }

            // The base teardown runs only after the dependency has been released under the lock.
            base.DestroyModule();
        }

        #endregion

        #region Methods


        /// <summary>
        /// Gets the current directory. This directory is normally set to the location
        /// bootstrapper.exe runs from. Sometimes, the application shortcut link has a
        /// start in path that will set this location to a different value. This
        /// property is here to help with debugging and testing.
        /// </summary>
        [ReactMethod]
        public void getCurrentDirectory(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // No try/catch here, so an exception from the manager reaches the bridge instead of
            // rejecting the promise.
            var result = this.fileSystemManager.CurrentDirectory;

            promise.Resolve(result);
        }

        /// <summary>
        /// Retrieves the full path for a known (special) folder.
        /// </summary>
        /// <param name="folderKey">
        /// The string key of the known folder. This parameter must match one of
        /// the names in SpecialFolders enumeration.
        /// </param>
        /// <param name="promise">
        /// The promise object to de-queue and resolve assigned actions with
        /// parameters, or to reject to provide error details.
        /// </param>
        [ReactMethod]
        public void getKnownFolderPath(string folderKey, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Matching is case-insensitive, so "desktop" and "Desktop" both give
                // SpecialFolder.Desktop; a numeric string also parses, and a null or unknown name
                // throws ArgumentException, which the catch turns into a rejection.
                var specialFolder = ConvertToSpecialFolderEnum(folderKey);
                var result = this.fileSystemManager.GetKnownFolderPath(specialFolder);

                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// The null checks sit outside the try, so they throw instead of rejecting; the caller gets
        /// no task, and results come back only through the promise.
        /// </summary>
        [ReactMethod]
        public async void getSelectedFilePathsInteractive(
            FilePickerParameters parameters,
            IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            try
            {
                var result = await this.fileSystemManager.OpenOpenFileDialogAsync(parameters);

                // Only the Files collection of the dialog result is sent back, while the save
                // variant resolves the whole result object.
                promise.Resolve(result.Files);
            }
            catch (Exception ex)
            {
                promise.Reject(ex);
            }
        }

        [ReactMethod]
        public async void getSaveFilePathInteractive(
            FilePickerParameters parameters,
            IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            try
            {
                var result = await this.fileSystemManager.OpenSaveFileDialogAsync(parameters);

                promise.Resolve(result);
            }
            catch (Exception ex)
            {
                promise.Reject(ex);
            }
        }

        [ReactMethod]
        public void fileExists(string filePath, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // No try/catch, so a manager failure is not turned into a rejection.
            var result = this.fileSystemManager.Exists(filePath: filePath);

            promise.Resolve(result);
        }

        [ReactMethod]
        public async void writeFile(
            string filePath,
            string base64Content,
            FileWriteOptions options,
            IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // With ConfigureAwait(false) the code after the await, including the resolve or
                // reject, may run on a thread-pool thread rather than the calling context.
                await this.fileSystemManager
                    .WriteFileAsync(filePath, base64Content, options)
                    .ConfigureAwait(false);

                // resolve the promise with the file path
                promise.Resolve(filePath);
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to write file [{ filePath }] - { ex.Message }");

                // Unlike the directory methods, this rejects with a mapped error code, and a null
                // path is stored as an empty string so the key always holds a string.
                RejectPromise(
                    promise,
                    ex,
                    new Dictionary<string, object>
                    {
                        { "filePath", filePath ?? string.Empty },
                    });
            }
        }

        [ReactMethod]
        public async void writeTextFile(
            string filePath,
            string contents,
            FileWriteOptions options,
            IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Same flow as writeFile, but the contents are passed as text rather than base64.
                await this.fileSystemManager
                    .WriteTextFileAsync(filePath, contents, options)
                    .ConfigureAwait(false);

                promise.Resolve(filePath);
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to write text file [{ filePath }] - { ex.Message }");

                RejectPromise(
                    promise,
                    ex,
                    new Dictionary<string, object>()
                    {
                        { "filePath", filePath ?? string.Empty },
                    });
            }
        }

        [ReactMethod]
        public void createDirectory(string path, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                this.fileSystemManager.CreateDirectory(path: path);

                // True only signals success; the rejection path carries the failure details.
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                this.logger.Error($"Unable to create directory {path} - {ex}");
                promise.Reject(ex);
            }
        }

        [ReactMethod]
        public void deleteDirectory(string path, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Always recursive, so contents are removed with the directory;
                // deleteDirectoryFiles passes the caller's flag instead.
                this.fileSystemManager.DeleteDirectory(path: path, recursive: true);

                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                this.logger.Error($"Unable to delete directory {path} - {ex}");
                promise.Reject(ex);
            }
        }

        [ReactMethod]
        public void deleteDirectoryFiles(string path, bool recursive, IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // The recursive flag is passed through from the JavaScript caller.
                this.fileSystemManager.DeleteDirectoryFiles(path: path, recursive: recursive);

                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                this.logger.Error($"Unable to delete files from directory {path} - {ex}");
                promise.Reject(ex);
            }
        }

        /// <summary>
        /// Turns a bridge string into SpecialFolder; getKnownFolderPath relies on the throw for
        /// unrecognized names.
        /// </summary>
        private static SpecialFolder ConvertToSpecialFolderEnum(string folder)
        {
            SpecialFolder specialFolder;
            if (Enum.TryParse(folder, ignoreCase: true, out specialFolder))
            {
                return specialFolder;
            }

            throw new ArgumentException("Unknown Special Folder Type");
        }

        /// <summary>
        /// Maps a name to an enum member case-insensitively; null, whitespace or a name the enum
        /// lacks all give Unknown. For example, "FileSystemIOException" gives that member only if
        /// FileSystemErrorCode defines one with that name.
        /// </summary>
        private static FileSystemErrorCode ConvertToFileSystemErrorCode(string error)
        {
            if (string.IsNullOrWhiteSpace(error))
            {
                return FileSystemErrorCode.Unknown;
            }

            FileSystemErrorCode fileSystemErrorCode;
            if (!Enum.TryParse(error, ignoreCase: true, result: out fileSystemErrorCode))
            {
                return FileSystemErrorCode.Unknown;
            }

            return fileSystemErrorCode;
        }

        /// <summary>
        /// Checks run in order: null, then destroyed, then initialized, so the swap happens only on
        /// a live module that has not been initialized yet.
        /// </summary>
        private void SetFileSystemManager(IFileSystemManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(
                    paramName: nameof(dependency),
                    message: "Failed to set the IFileSystemManager dependency");
            }

            if (this.IsDestroyed)
            {
                throw new InvalidOperationException(
                    "Dependency cannot be set after the module has been destroyed");
            }

            if (this.IsInitialized)
            {
                throw new InvalidOperationException(
                    "Dependency cannot be set once the module is initialized");
            }

            // Once set from outside, the manager is never disposed by this module, even if it
            // replaced one the module created.
            lock (this.objectLocker)
            {
                // set the module dependency
                this.fileSystemManager = dependency;

                // do not dispose this dependency as it was created elsewhere
                this.shouldDisposeDependency = false;
            }
        }

        /// <summary>
        /// Builds the code and exception pair that RejectPromise sends to JavaScript.
        /// </summary>
        private static FileSystemError MakeFileSystemError(Exception ex)
        {
            // A null exception gives Unknown with no exception, so the rejection message becomes
            // an empty string.
            if (ex == null)
            {
                return new FileSystemError(
                    errorCode: FileSystemErrorCode.Unknown,
                    exception: null);
            }

            FileSystemError fileSystemError;
            // Cases are tested top to bottom and the first type match wins; each code comes from
            // the matched type's name through ConvertToFileSystemErrorCode.
            switch (ex)
            {
                case FileSystemInvalidPathException invalidPath:
                    fileSystemError = new FileSystemError(
                        errorCode: ConvertToFileSystemErrorCode(
                                        nameof(FileSystemInvalidPathException)),
                        exception: invalidPath);
                    break;

                case FileSystemContentException fileSystemContent:
                    fileSystemError = new FileSystemError(
                        errorCode: ConvertToFileSystemErrorCode(
                                        nameof(FileSystemContentException)),
                        exception: fileSystemContent);
                    break;

                case FileSystemNotAuthorizedException fileSystemNotAuthorized:
                    fileSystemError = new FileSystemError(
                        errorCode: ConvertToFileSystemErrorCode(
                                        nameof(FileSystemNotAuthorizedException)),
                        exception: fileSystemNotAuthorized);
                    break;

                case FileSystemIOException fileSystemIO:
                    fileSystemError = new FileSystemError(
                        errorCode: ConvertToFileSystemErrorCode(
                                        nameof(FileSystemIOException)),
                        exception: fileSystemIO);
                    break;

                case FileSystemException fileSystem:
                    fileSystemError = new FileSystemError(
                        errorCode: ConvertToFileSystemErrorCode(
                                        nameof(FileSystemException)),
                        exception: fileSystem);
                    break;

                case FileSystemOverwriteException fileSystemOverwrite:
                    fileSystemError = new FileSystemError(
                        errorCode: ConvertToFileSystemErrorCode(
                                        nameof(FileSystemOverwriteException)),
                        exception: fileSystemOverwrite);
                    break;

                // Any other exception type is kept as is under the Unknown code.
                default:
                    fileSystemError = new FileSystemError(
                        errorCode: ConvertToFileSystemErrorCode(error: null),
                        exception: ex);
                    break;
            }

            return fileSystemError;
        }

        /// <summary>
        /// Copies caller context such as the file path into the exception's Data so it travels with
        /// the rejection.
        /// </summary>
        private static void AddErrorDataToException(
            Exception ex,
            IDictionary<string, object> errorData)
        {
            // Null or empty data leaves the exception unchanged.
            if (errorData == null || errorData.Count == 0)
            {
                return;
            }

            foreach (var kvp in errorData)
            {
                // Entries with blank keys are skipped, and nothing is added when there is no
                // exception.
                if (!string.IsNullOrWhiteSpace(kvp.Key)
                    && ex != null)
                {
                    ex.Data.Add(key: kvp.Key, value: kvp.Value);
                }
            }
        }

        /// <summary>
        /// Rejection path for the write methods: the data is attached first, then the exception is
        /// mapped, then the promise is rejected.
        /// </summary>
        private static void RejectPromise(
            IPromise promise,
            Exception ex,
            IDictionary<string, object> errorData)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // This must run before MakeFileSystemError, so the exception passed to JavaScript
            // already carries the extra Data.
            AddErrorDataToException(ex: ex, errorData: errorData);

            // For example, a FileSystemIOException becomes the code named FileSystemIOException if
            // the enum defines it, else Unknown, and that code's string is the rejection code.
            var fileSystemError = MakeFileSystemError(ex);

            // Support the `err, result, userInfo` callback format that 'react-native-fs'
            // will use
            promise.Reject(
                fileSystemError.ErrorCode.ToString(),
                fileSystemError.Exception?.Message ?? string.Empty,
                fileSystemError.Exception);
        }
        #endregion
    }
}
