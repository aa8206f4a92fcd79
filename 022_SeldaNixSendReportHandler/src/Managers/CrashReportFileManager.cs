/*
 * Selects and deletes crash dump files in one folder, matching any file whose extension starts
 * with the crash dump suffix, ignoring case. Each override supplies only a predicate; the base
 * class lists the folder, builds the upload settings and performs the deletion.
 */
using System;
using System.Collections.Generic;
using SeldaNix.Common.App.Utilities;
using SeldaNix.Logging.Interfaces;
using SeldaNix.SendReportHandler.DTOs;
using SeldaNix.SendReportHandler.Extensions;
using SeldaNix.SendReportHandler.Interfaces;

namespace SeldaNix.SendReportHandler.Managers
{
    public class CrashReportFileManager : ProblemReportFileManager
    {
        protected override ILogger Logger { get; } = new Logging.LazyLogger<CrashReportFileManager>();
        protected override string ContentType { get; } = "application/octet-stream";

        public CrashReportFileManager(string folderPath) : base(folderPath)
        {
        }

        /// <summary>
        /// Keeps files whose write date is later than now minus Days. With Days 7 at 15:00 on the
        /// 10th, the cutoff is 15:00 on the 3rd, so a file from the 3rd (midnight) is left out and
        /// one from the 4th is kept.
        /// </summary>
        public override IList<FileUploadSettings> GetFiles(DiagnosticsReportDetails details) => GetFiles(details,
            info => info.LastWriteTime.Date > DateTimeOffset.Now.AddDays(-details.Days) &&
                    info.Extension.StartsWith(ProblemReportConstants.CrashDumpSuffix, StringComparison.OrdinalIgnoreCase));

        public override void DeleteOlderThan(int days) => Delete(info =>
            info.LastWriteTime.Date < DateTimeOffset.Now.AddDays(-days) &&
            info.Extension.StartsWith(ProblemReportConstants.CrashDumpSuffix, StringComparison.OrdinalIgnoreCase));

        public override void DeleteAll() => Delete(info => info.Extension.StartsWith(ProblemReportConstants.CrashDumpSuffix, StringComparison.OrdinalIgnoreCase));
    }
}
