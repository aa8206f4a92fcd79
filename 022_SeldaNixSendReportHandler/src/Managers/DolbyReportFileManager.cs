/*
 * Collects and deletes Dolby state dump files from the top level of one folder, matched by a name
 * ending with the Dolby suffix. Unlike the other managers, it builds upload settings itself
 * instead of using the base predicate path. It lists the folder directly, sets the identity on
 * each settings object and uploads under a category/identity/file name path. Deletion still goes
 * through the base Delete with a suffix predicate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SeldaNix.Common.App.Utilities;
using SeldaNix.Logging.Interfaces;
using SeldaNix.SendReportHandler.DTOs;
using SeldaNix.SendReportHandler.Extensions;
using SeldaNix.SendReportHandler.Interfaces;
using SeldaNix.Windows.Common.Utilities;

namespace SeldaNix.SendReportHandler.Managers
{
    public class DolbyReportFileManager : ProblemReportFileManager
    {
        protected override ILogger Logger { get; } = new Logging.LazyLogger<DolbyReportFileManager>();
        protected override string ContentType { get; } = "application/zip";

        public DolbyReportFileManager(string folderPath) : base(folderPath)
        {
        }

        public override IList<FileUploadSettings> GetFiles(DiagnosticsReportDetails details)
        {
            // A missing folder and a null details both give an empty list.
            if (!FileUtilities.CheckDirectoryExists(Location) || details == null)
            {
                Logger.Error($"Failed to get log files from directory [{Location}] - Directory does not exist...");
                return new List<FileUploadSettings>();
            }

            // Errors from the directory listing below are not caught here and reach the caller,
            // unlike in the base class GetFiles.
            var result = new List<FileUploadSettings>();

            // Make sure to get dolby files non-recursively!!!!!
            var files = Directory.GetFiles(Location)
                .Where(x => File.GetLastWriteTime(x).Date >
                            DateTimeOffset.Now.AddDays(-details.Days) &&
                            x.EndsWith(ProblemReportConstants.DolbyStateDumpSuffix, StringComparison.OrdinalIgnoreCase))
                .ToList();

            if (!files.Any())
            {
                return result;
            }

            // The content type is fixed here instead of read from ContentType. Identity is left
            // off the builder and set on each file below.
            var settingsBuilder = new FileUploadSettingsBuilder()
                .WithBaseUri(details.LogUploadHostUri)
                .WithContentType("application/zip")
                .WithCategory(details.Category)
                .WithTimeStamp(details.TimeStamp)
                .WithMaxRetries(details.MaxRetries);

            foreach (var file in files)
            {
                var settings = settingsBuilder.Build();
                var fileName = Path.GetFileName(file);
                settings.Identity = details.Identity;
                settings.FilePath = file;
                settings.FileName = fileName;
                // For category "cat", identity "id" and file "a_b" the upload path is
                // "cat/id/a_b". The report upload path from the details is not used.
                settings.UploadPath = $"{settings.Category}/{settings.Identity}/{settings.FileName}";
                
                result.Add(settings);
            }

            return result;
        }

        public override void DeleteOlderThan(int days) => Delete(info =>
            info.LastWriteTime.Date < DateTimeOffset.Now.AddDays(-days) &&
            info.Name.EndsWith(ProblemReportConstants.DolbyStateDumpSuffix, StringComparison.OrdinalIgnoreCase));

        public override void DeleteAll() => Delete(info => info.Name.EndsWith(ProblemReportConstants.DolbyStateDumpSuffix, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Joins the identity and the text before the file's first underscore. The switch on
        /// whether identity is blank picks the case: a blank identity becomes a fixed prefix, and a
        /// blank call part becomes fixed zero-filled text.
        /// </summary>
        private static string MakeDolbyFileIdentityString(string identity, string file)
        {
            // Retrieve the call guid from the file
            var callGuid = ParseCallGuidFromFile(file);
            switch (string.IsNullOrWhiteSpace(identity))
            {
                case false when !string.IsNullOrWhiteSpace(callGuid):
                    return $"{identity}_{callGuid}";
                case true when !string.IsNullOrWhiteSpace(callGuid):
                    return $"0000_{callGuid}";
                case false when string.IsNullOrWhiteSpace(callGuid):
                    return $"{identity}_00000000-0000-0000-0000-000000000000_000000000";
                default:
                    return $"0000_00000000-0000-0000-0000-000000000000_000000000";
            }
        }

        /// <summary>
        /// Returns the part of the string before the first underscore, or the whole string when it
        /// has none, so "abc_def" gives "abc". Blank input gives an empty string.
        /// </summary>
        private static string ParseCallGuidFromFile(string file)
        {
            if (string.IsNullOrWhiteSpace(file))
            {
                return string.Empty;
            }
            
            var parts = file.Split('_');
            if (parts.Length < 1)
            {
                return string.Empty;
            }

            return parts[0];
        }
    }
}
