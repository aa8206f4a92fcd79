/*
 * Base for the report file managers that each work on one folder: it holds the folder path,
 * checked at construction, and offers listing and deletion driven by a FileInfo predicate from the
 * subclass. Listing filters the folder's top-level files and turns each match into upload settings
 * from a single builder filled from the report details. The upload path is the details' report
 * path plus the file name. Errors in listing and deleting are logged and swallowed, so callers get
 * an empty list or no action instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.Common.App.Utilities;
using SeldaNix.Logging.Interfaces;
using SeldaNix.SendReportHandler.DTOs;
using SeldaNix.SendReportHandler.Extensions;
using SeldaNix.SendReportHandler.Interfaces;
using SeldaNix.Windows.Common.Utilities;

namespace SeldaNix.SendReportHandler.Managers
{
    public abstract class ProblemReportFileManager
    {
        protected abstract ILogger Logger { get; } 
        
        protected abstract string ContentType { get; }

        /// <summary>
        /// Only the constructor sets this here, and every listing and deletion reads it again. A
        /// missing folder is therefore found on each call, not at construction.
        /// </summary>
        protected string Location { get; set; }

        protected ProblemReportFileManager(string folderPath)
        {
            // Make sure we have a valid folder path
            if (!FileUtilities2.IsValidPath(folderPath))
            {
                throw new ArgumentException(@"The folder path argument must be a valid folder path.",
                    nameof(folderPath));
            }

            // Ensure we store the path of the folder we wish to act on...
            Location = folderPath;
        }

        /// <summary>
        /// The predicate reads details.Days, so a null details throws inside the filter. That
        /// exception is caught below and yields an empty list.
        /// </summary>
        public virtual IList<FileUploadSettings> GetFiles(DiagnosticsReportDetails details) =>
            GetFiles(details, info => info.LastWriteTime.Date > DateTimeOffset.Now.AddDays(-details.Days));

        public virtual IList<FileUploadSettings> GetFiles(DiagnosticsReportDetails details,
            Func<FileInfo, bool> predicate)
        {
            IList<FileUploadSettings> result = null;

            try
            {
                var info = new DirectoryInfo(Location);
                if (info.Exists)
                {
                    // A null predicate takes every file. GetFiles reads only the top directory, so
                    // subfolders are ignored.
                    IList<FileInfo> files = predicate == null ? info.GetFiles() : info.GetFiles().Where(predicate).ToList();
                    result = GetFilesToUpload(files, details);
                }
                else
                {
                    Logger.Error($"Failed to get files from directory [{Location}]- Directory does not exist");
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"Failed to get files from directory [{Location}]- {exception}");
            }

            // The result is null when the folder was missing or listing failed, so this line makes
            // sure the caller always gets a list.
            return result ?? new List<FileUploadSettings>();
        }
        
        public virtual void DeleteAll() => Delete(null);
        
        /// <summary>
        /// A negative days does nothing. Otherwise FileUtilities2 deletes by age, and a missing
        /// folder is raised as an exception so the same catch logs it as any other failure.
        /// </summary>
        public virtual void DeleteOlderThan(int days)
        {
            // Ensure we have a valid argument
            if (days < 0)
            {
                return;
            }

            try
            {
                // Ensure the source directory exists
                if (!FileUtilities.CheckDirectoryExists(Location))
                {
                    throw new DirectoryNotFoundException("Source directory was not found!");
                }

                Logger.Info($"Deleting files older than [{days}] days at [{Location}]");
                FileUtilities2.DeleteFilesOlderThan(Location, days);
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to delete file(s) - {e}");
            }
        }
        
        /// <summary>
        /// Runs DeleteOlderThan on the thread pool. Because that method is virtual, a subclass's
        /// predicate-based override runs here instead of the base age deletion.
        /// </summary>
        public virtual async Task DeleteAsync(int days)
        {
            // Ensure we have a valid argument
            if (days < 0)
            {
                return;
            }

            await Task.Run(() =>
            {
                DeleteOlderThan(days);
            }).ConfigureAwait(false);
        }
        
        /// <summary>
        /// Deletes every top-level file matching the predicate, or every file when the predicate is
        /// null. A missing folder or any failure is logged, and nothing is thrown.
        /// </summary>
        public virtual void Delete(Func<FileInfo, bool> predicate)
        {
            try
            {
                var info = new DirectoryInfo(Location);
                if (!info.Exists)
                {
                    Logger.Error($"Failed to delete files from directory [{Location}]- Directory does not exist");
                    return;
                }
                
                IList<FileInfo> files = predicate == null ? info.GetFiles() : info.GetFiles().Where(predicate).ToList();
                FileUtilities2.DeleteFiles(files);
            }
            catch (Exception exception)
            {
                Logger.Error($"Failed to delete files from directory [{Location}]- {exception}");
            }
        }

        public virtual async Task DeleteAsync(Func<FileInfo, bool> predicate)
        {
            await Task.Run(() =>
            {
                Delete(predicate);
            }).ConfigureAwait(false);
        }

        private IList<FileUploadSettings> GetFilesToUpload(IList<FileInfo> files, DiagnosticsReportDetails details)
        {
            var result = new List<FileUploadSettings>();
            if (!files.Any() || details == null)
            {
                return result;
            }

            var path = details.GetReportFileUploadPath();
            // One builder holds the values shared by every file. Build is called for each file,
            // and only the file path, name and upload path differ between the results.
            var settingsBuilder = new FileUploadSettingsBuilder()
                .WithBaseUri(details.LogUploadHostUri)
                .WithContentType(ContentType)
                .WithCategory(details.Category)
                .WithIdentity(details.Identity)
                .WithTimeStamp(details.TimeStamp)
                .WithMaxRetries(details.MaxRetries);

            foreach (var file in files)
            {
                var settings = settingsBuilder.Build();
                settings.FilePath = file.FullName;
                settings.FileName = Path.GetFileName(file.Name);
                settings.UploadPath = $"{path}/{settings.FileName}";

                result.Add(settings);
            }

            return result;
        }
    }
}
