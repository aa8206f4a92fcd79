/*
 * Wraps file-system access and the WPF (Microsoft.Win32) open and save file dialogs behind
 * IFileSystemManager. Text and base64 writes are converted to bytes and funnelled into one byte
 * writer, which checks the overwrite option and then turns .NET I/O exceptions into the
 * application's FileSystem* exception types. Dialog calls are marshalled onto the application
 * dispatcher, build a dialog from FilePickerParameters, and show it owned by the currently active
 * window. A shared isFileDialogOpen flag makes a dialog request fail while another is showing.
 * Open results carry each picked file's size and, when the file decodes as a bitmap, its pixel
 * dimensions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Exceptions;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ApplicationCore.Utilities;

namespace SeldaNix.ApplicationCore.Managers
{
    /// <summary>
    /// Implements IDisposable, but it owns no unmanaged resources; disposal only records that it
    /// happened.
    /// </summary>
    [SuppressMessage("Design", "CA1001:Types that own disposable fields should be disposable", Justification = "FileSystemManager is handled by UnityContainer, which will properly destroy it.")]
    public class FileSystemManager : IFileSystemManager, IDisposable
    {
        /// <summary>
        /// Used only for warnings from DeleteDirectoryFiles and errors from ShowFileDialog.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Set only for the span of ShowFileDialog and cleared in its finally block;
        /// AssertFileDialogOpen reads it before any dialog is dispatched.
        /// </summary>
        private bool isFileDialogOpen;
        /// <summary>
        /// Guards Dispose(bool), so the second and later calls return immediately.
        /// </summary>
        private bool disposedValue;

        public FileSystemManager()
        {
            logger = new LazyLogger<FileSystemManager>();
        }

        /// <summary>
        /// The try block is empty, so both the finalizer path (disposing false) and the explicit
        /// path only set disposedValue.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue)
            {
                return;
            }

            try
            {
            }
            finally
            {
                disposedValue = true;
            }
        }

        /// <summary>
        /// Runs only if Dispose() was never called, because Dispose() suppresses finalization.
        /// </summary>
        ~FileSystemManager()
        {
           Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from calling Dispose(false) again after an explicit dispose.
            GC.SuppressFinalize(this);
        }

        public string CurrentDirectory => Environment.CurrentDirectory;

        public string SystemDirectory => Environment.SystemDirectory;

        /// <summary>
        /// These folder properties return string.Empty instead of throwing when the folder cannot
        /// be resolved.
        /// </summary>
        public string DesktopDirectory => GetKnownFolderPath(Environment.SpecialFolder.DesktopDirectory);

        public string MyDocumentsDirectory => GetKnownFolderPath(Environment.SpecialFolder.Personal);

        public string LocalAppDataDirectory => GetKnownFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public string RoamingAppDataDirectory => GetKnownFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// Any exception is swallowed. GetFolderPath itself also returns an empty string for a
        /// folder that does not exist, so callers must treat an empty result as "unavailable" in
        /// both cases.
        /// </summary>
        public string GetKnownFolderPath(Environment.SpecialFolder folder)
        {
            //
            // There is currently not a known .net method to call the SHGetKnownFolderPath API that
            // is exposed by windows. The only alternative is to use the SHGetFolderPath API. This
            // can throw exceptions if the environment does not support the folder that is specified.
            //
            try
            {
                return Environment.GetFolderPath(folder);
            }
            catch(Exception)
            {
            }

            return string.Empty;
        }

        public OpenFileDialogResult OpenOpenFileDialog(FilePickerParameters parameters)
        {
            // Throws InvalidOperationException on the calling thread if a dialog is already
            // showing, before any work reaches the dispatcher.
            AssertFileDialogOpen();

            //
            // From testing, showing the file explorer to the user from a non-UI thread will cause
            // the dialog to be rendered behind the windows, despite the owner being set to the
            // active window.
            //
            OpenFileDialogResult result = null;
            // The result is assigned inside the delegate and read after ExecuteOnDispatcher
            // returns.
            DispatcherUtilities.ExecuteOnDispatcher(() =>
            {
                result = OpenOpenFileDialogInternal(parameters);
            });

            return result;
        }

        public async Task<OpenFileDialogResult> OpenOpenFileDialogAsync(FilePickerParameters parameters)
        {
            AssertFileDialogOpen();

            //
            // From testing, showing the file explorer to the user from a non-UI thread will cause
            // the dialog to be rendered behind the windows, despite the owner being set to the
            // active window.
            //
            OpenFileDialogResult result = null;
            // Awaiting the DispatcherOperation resumes only after the delegate has run, so result
            // is set by the return. This requires Application.Current to be non-null.
            await Application.Current.Dispatcher.InvokeAsync(() =>
            {
                result = OpenOpenFileDialogInternal(parameters);
            });

            return result;
        }

        public SaveFileDialogResult OpenSaveFileDialog(FilePickerParameters parameters)
        {
            AssertFileDialogOpen();

            //
            // From testing, showing the file explorer to the user from a non-UI thread will cause
            // the dialog to be rendered behind the windows, despite the owner being set to the
            // active window.
            //
            SaveFileDialogResult result = null;
            DispatcherUtilities.ExecuteOnDispatcher(() =>
            {
                // Builds and shows a SaveFileDialog on the dispatcher thread; the result holds the
                // accepted flag and the chosen name.
                result = SaveOpenFileDialogInternal(parameters);
            });

            return result;
        }

        public async Task<SaveFileDialogResult> OpenSaveFileDialogAsync(FilePickerParameters parameters)
        {
            AssertFileDialogOpen();

            //
            // From testing, showing the file explorer to the user from a non-UI thread will cause
            // the dialog to be rendered behind the windows, despite the owner being set to the
            // active window.
            //
            SaveFileDialogResult result = null;
            await Application.Current.Dispatcher.InvokeAsync(() =>
            {
                result = SaveOpenFileDialogInternal(parameters);
            });

            return result;
        }

        public bool Exists(string filePath)
        {
            // True for an existing file or directory. Both Exists calls return false rather than
            // throw on null or malformed paths.
            return File.Exists(filePath) || Directory.Exists(filePath);
        }

        /// <summary>
        /// Returns null if building the FileInfo throws (for example, on an invalid path). Exists
        /// is ANDed in so that a missing file reports false rather than read-only.
        /// </summary>
        public bool? IsFileReadOnly(string filePath)
        {
            try
            {
                var fileInfo = new FileInfo(filePath);
                return fileInfo.IsReadOnly && fileInfo.Exists;
            }
            catch
            {
                // Any exceptions will result in null.
            }

            return null;
        }

        public async Task WriteFileAsync(string filePath, byte[] contents)
        {
            // Passes a new FileWriteOptions, so overwrite behaviour follows that type's default.
            await WriteFileAsync(filePath, contents, new FileWriteOptions()).ConfigureAwait(false);
        }

        /// <summary>
        /// Core writer used by every other write overload. Null contents fail before the disk is
        /// touched; the overwrite check runs next, and only then is the file opened. The catch
        /// order matters: PathTooLongException and DirectoryNotFoundException derive from
        /// IOException and must come before it, or they would be reported as generic I/O errors.
        /// </summary>
        public async Task WriteFileAsync(string filePath, byte[] contents, FileWriteOptions options)
        {
            if (contents == null)
            {
                throw new FileSystemContentException("The file content is empty.");
            }

            CheckIfFileOverwriteDisallowed(filePath, options);

            try
            {
                // FileMode.Create creates the file or truncates an existing one, so a zero-length
                // array leaves an empty file.
                using (var stream = File.Open(filePath, FileMode.Create, FileAccess.Write))
                {
                    await stream.WriteAsync(contents, 0, contents.Length).ConfigureAwait(false);
                }
            }
            catch(ArgumentException ex)
            {
                // Always throws, so a null path (ArgumentNullException is an ArgumentException)
                // also ends up here as FileSystemInvalidPathException.
                HandleFilePathArgumentException(ex, filePath);
            }
            catch (PathTooLongException ex)
            {
                throw new FileSystemInvalidPathException(filePath, "The specified path, file name, or both exceed the system-defined maximum length.", ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                throw new FileSystemInvalidPathException(filePath, "The specified path is invalid (for example, it is on an unmapped drive).", ex);
            }
            catch (IOException ex)
            {
                throw new FileSystemIOException("An I/O exception occurred", ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                // Always throws; it inspects the path to decide between a directory, a read-only
                // file and a general permission error.
                HandleUnauthorizedAccessException(ex, filePath);
            }
            catch (NotSupportedException ex)
            {
                throw new FileSystemInvalidPathException(filePath, ex.Message, ex);
            }
            catch (SecurityException ex)
            {
                throw new FileSystemNotAuthorizedException(filePath, "The caller does not have the required permission.", ex);
            }
            catch (Exception ex)
            {
                // Anything not matched above is wrapped in FileSystemException, keeping the
                // original as the inner exception.
                throw new FileSystemException(ex.Message, ex);
            }
        }

        public async Task WriteFileAsync(string filePath, string base64Content)
        {
            await WriteFileAsync(filePath, base64Content, new FileWriteOptions()).ConfigureAwait(false);
        }

        public async Task WriteFileAsync(string filePath, string base64Content, FileWriteOptions options)
        {
            // Decoding failures surface as FileSystemContentException before any file is opened or
            // the overwrite check runs.
            byte[] contents = GetBytesFromBase64Content(base64Content);
            await WriteFileAsync(filePath, contents, options).ConfigureAwait(false);
        }

        public async Task WriteTextFileAsync(string filePath, string contents)
        {
            await WriteTextFileAsync(filePath, contents, new FileWriteOptions()).ConfigureAwait(false);
        }

        public async Task WriteTextFileAsync(string filePath, string contents, FileWriteOptions options)
        {
            // Encoding.UTF8.GetBytes emits no byte-order mark, so the file holds only the encoded
            // text.
            byte[] bytes = GetBytesFromTextContent(contents);
            await WriteFileAsync(filePath, bytes, options).ConfigureAwait(false);
        }

        public void CreateDirectory(string path)
        {
            // Creates every missing parent directory and does nothing if the directory already
            // exists.
            Directory.CreateDirectory(path);
        }

        public void DeleteDirectory(string path, bool recursive)
        {
            // A missing directory is a no-op. A non-recursive delete of a non-empty directory
            // throws IOException, which propagates unmapped.
            if (Directory.Exists(path))
            {
                Directory.Delete(path, recursive);
            }
        }

        /// <summary>
        /// Best-effort emptying: the directory itself is kept. Each failure is logged and skipped
        /// rather than stopping the loop. Without recursive, subdirectories are left untouched.
        /// </summary>
        public void DeleteDirectoryFiles(string path, bool recursive)
        {
            if (!Directory.Exists(path))
            {
                return;
            }

            DirectoryInfo directory = new DirectoryInfo(path);
            foreach (var info in directory.GetFiles())
            {
                try
                {
                    info.Delete();
                }
                catch (Exception ex)
                {
                    logger.Warn($"Unable to delete file {info.FullName} - {ex}");
                }
            }

            if (recursive)
            {
                foreach (var info in directory.GetDirectories())
                {
                    try
                    {
                        // Delete(true) removes each subdirectory together with all of its
                        // contents.
                        info.Delete(true);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn($"Unable to delete directory {info.FullName} - {ex}");
                    }
                }
            }
        }

        private static byte[] GetBytesFromTextContent(string contents)
        {
            try
            {
                // A null string raises ArgumentNullException, which is reported as empty content
                // like the null-array check in the byte writer.
                return Encoding.UTF8.GetBytes(contents);
            }
            catch (ArgumentNullException ex)
            {
                throw new FileSystemContentException("The file content is empty.", ex);
            }
            catch (EncoderFallbackException ex)
            {
                throw new FileSystemContentException("A file content encoding error occurred", ex);
            }
            catch (Exception ex)
            {
                throw new FileSystemContentException("An unknown content error occurred.", ex);
            }
        }

        private static byte[] GetBytesFromBase64Content(string base64Content)
        {
            try
            {
                // FormatException covers input whose non-whitespace length is not a multiple of
                // four or that contains characters outside the base64 alphabet.
                return Convert.FromBase64String(base64Content);
            }
            catch (ArgumentNullException ex)
            {
                throw new FileSystemContentException("The file content is empty.", ex);
            }
            catch (FormatException ex)
            {
                throw new FileSystemContentException("The file content is not valid base64", ex);
            }
            catch (Exception ex)
            {
                throw new FileSystemContentException("An unknown content error occurred.", ex);
            }
        }

        /// <summary>
        /// Picks the message by checking, in order: null, blank or whitespace-only, invalid path
        /// characters, then a generic fallback. Every branch throws, so this method never returns
        /// normally.
        /// </summary>
        private void HandleFilePathArgumentException(ArgumentException ex, string path)
        {
            if (path == null)
            {
                throw new FileSystemInvalidPathException(null, "Path cannot be null.", ex);
            }

            if (string.IsNullOrWhiteSpace(path))
            {
                throw new FileSystemInvalidPathException(path, ex.Message, ex);
            }

            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                throw new FileSystemInvalidPathException(path, "The path contains one or more invalid characters.", ex);
            }

            throw new FileSystemInvalidPathException(path, "The path is invalid.", ex);
        }

        /// <summary>
        /// Access denied on a directory path is reported as an invalid path, because File.Open
        /// cannot write to a directory. Otherwise the read-only state of the file decides which
        /// FileSystemNotAuthorizedException message is used.
        /// </summary>
        private void HandleUnauthorizedAccessException(UnauthorizedAccessException ex, string path)
        {
            if (Directory.Exists(path))
            {
                throw new FileSystemInvalidPathException(path, "The path specified is a directory.", ex);
            }

            var isReadOnly = IsFileReadOnly(path);
            // A null result (the read-only lookup failed) falls through to the generic permission
            // message.
            if (isReadOnly != null && isReadOnly == true)
            {
                throw new FileSystemNotAuthorizedException(path, "The path specified a file that is read-only.", ex);
            }

            throw new FileSystemNotAuthorizedException(path, "The caller does not have the required permission.", ex);
        }

        /// <summary>
        /// The check is skipped when options is null, the path is blank or overwrite is allowed; a
        /// blank path is left for File.Open to reject. FileInfo.Exists is false for directories, so
        /// a directory path passes here and fails later at the open.
        /// </summary>
        private static void CheckIfFileOverwriteDisallowed(string filePath, FileWriteOptions options)
        {
            if (options == null || string.IsNullOrWhiteSpace(filePath) || !options.DisallowOverwrite)
            {
                return;
            }

            bool fileExists = false;
            try
            {
                // Errors while probing are swallowed and treated as "file does not exist", letting
                // the write attempt decide.
                fileExists = new FileInfo(filePath).Exists;
            }
            catch
            {
            }

            if (fileExists)
            {
                throw new FileSystemOverwriteException("The specified file path already exists.");
            }
        }

        /// <summary>
        /// Despite its name, this throws when a dialog is already open; it only passes when none is
        /// showing.
        /// </summary>
        private void AssertFileDialogOpen()
        {
            if (isFileDialogOpen)
            {
                throw new InvalidOperationException("Only one file dialog may be shown at a time.");
            }
        }

        /// <summary>
        /// Copies the shared FileDialog settings; a null argument leaves the dialog's defaults in
        /// place.
        /// </summary>
        private static void SetFileDialogSettings(FilePickerParameters parameters, FileDialog fileDialog)
        {
            if (parameters == null || fileDialog == null)
            {
                return;
            }

            fileDialog.AddExtension = parameters.AddExtension;
            fileDialog.CheckFileExists = parameters.CheckFileExists;
            fileDialog.CheckPathExists = parameters.CheckPathExists;
            fileDialog.CustomPlaces = parameters.CustomPlaces;
            fileDialog.DefaultExt = parameters.DefaultExtension;
            fileDialog.DereferenceLinks = parameters.DereferenceLinks;
            fileDialog.FileName = parameters.FileName;
            fileDialog.InitialDirectory = parameters.InitialDirectory;
            fileDialog.Tag = parameters.Tag;
            fileDialog.Title = parameters.Title;
            fileDialog.ValidateNames = parameters.ValidateNames;

            SetFileDialogFilters(parameters, fileDialog);
        }

        /// <summary>
        /// Builds the Win32 filter string. For example, Title "Images" with Extensions "png,jpg"
        /// gives the pattern "*.png;*.jpg" and the entry "Images (*.png;*.jpg)|*.png;*.jpg".
        /// Entries for several filters are joined with "|".
        /// </summary>
        private static void SetFileDialogFilters(FilePickerParameters parameters, FileDialog fileDialog)
        {
            if (fileDialog == null || parameters?.Filters == null || parameters.Filters.Count == 0)
            {
                return;
            }

            List<string> filters = new List<string>();
            foreach (var filter in parameters.Filters)
            {
                string pattern = string.Join(";", from x in filter.Extensions.Split(',') select $"*.{x}");
                string filterText = $"{filter.Title} ({pattern})|{pattern}";

                filters.Add(filterText);
            }

            fileDialog.Filter = string.Join("|", filters);
            // FilterIndex is set only when at least one filter exists; the dialog treats it as
            // one-based.
            fileDialog.FilterIndex = parameters.FilterIndex;
        }

        /// <summary>
        /// Returns false when the dialog is null, cancelled or fails to show; failures are logged
        /// rather than thrown. The flag is cleared in finally, so a failure cannot leave later
        /// dialog requests blocked.
        /// </summary>
        private bool ShowFileDialog(FileDialog fileDialog)
        {
            if (fileDialog == null)
            {
                return false;
            }

            bool accepted = false;
            try
            {
                isFileDialogOpen = true;

                // Gives null when no application window is active. More than one active window
                // makes SingleOrDefault throw, which is caught below and reported as not accepted.
                Window owner = (from x in Application.Current.Windows.OfType<Window>()
                                where x.IsActive == true
                                select x).SingleOrDefault();

                //
                // The dialog will always be the active window. This is on purpose, so the user can
                // be prompted for an operation on a new window when the explorer window is currently
                // active. If we have to deal with that, we can set the owner to someone else. I do
                // not think we have to handle that, so I am keeping this code to the simplest solution.
                //
                accepted = fileDialog.ShowDialog(owner).Value;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to show file dialog - {ex}");
            }
            finally
            {
                isFileDialogOpen = false;
            }

            return accepted;
        }

        /// <summary>
        /// Returns null for anything that fails to load as a bitmap (non-images, relative paths
        /// that Uri rejects), so such files simply get no dimension property.
        /// </summary>
        private static ImageDimension TryToGetDimensionIfImage(string name)
        {
            try
            {
                var bitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri(name));
                if (bitmap != null)
                {
                    return new ImageDimension(bitmap.PixelWidth, bitmap.PixelHeight);
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// Builds an OpenFileDialog from the parameters and, only when accepted, describes each
        /// selected file. A cancelled or failed dialog yields accepted false with an empty array.
        /// </summary>
        private OpenFileDialogResult OpenOpenFileDialogInternal(FilePickerParameters parameters)
        {
            var fileDialog = new OpenFileDialog()
            {
                Multiselect = parameters.Multiselect,
                ReadOnlyChecked = parameters.ReadOnlyChecked,
                ShowReadOnly = parameters.ShowReadOnly
            };
            SetFileDialogSettings(parameters, fileDialog);

            bool accepted = ShowFileDialog(fileDialog);

            List<FileDetails> pickedFiles = new List<FileDetails>();
            if (accepted)
            {
                foreach (var file in fileDialog.FileNames)
                {
                    // A file removed between selection and this read makes Length throw, which is
                    // not caught here.
                    FileInfo info = new FileInfo(file);
                    FileDetails details = new FileDetails(file, info.Length);
                    ImageDimension dimension = TryToGetDimensionIfImage(file);
                    if (dimension != null)
                    {
                        details.AddProperty(dimension);
                    }

                    pickedFiles.Add(details);
                }
            }

            return new OpenFileDialogResult(accepted, pickedFiles.ToArray());
        }

        /// <summary>
        /// Builds a SaveFileDialog and returns its FileName whether or not the dialog was accepted.
        /// After a cancel, that name is whatever was preset from the parameters, so callers must
        /// check the accepted flag.
        /// </summary>
        private SaveFileDialogResult SaveOpenFileDialogInternal(FilePickerParameters parameters)
        {
            var fileDialog = new SaveFileDialog()
            {
                CreatePrompt = parameters.CreatePrompt,
                OverwritePrompt = parameters.OverwritePrompt
            };
            SetFileDialogSettings(parameters, fileDialog);

            bool accepted = ShowFileDialog(fileDialog);
            return new SaveFileDialogResult(accepted, fileDialog.FileName);
        }
    }
}
