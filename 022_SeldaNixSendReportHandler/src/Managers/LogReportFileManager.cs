/*
 * Selects and deletes the files in a folder whose names do not end with the Dolby state dump
 * suffix, so files with that suffix are never uploaded or deleted here. Age filtering uses the
 * same date cutoff as the other managers and runs through the base class predicate methods.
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
    public class LogReportFileManager : ProblemReportFileManager
    {
        protected override ILogger Logger { get; } = new Logging.LazyLogger<LogReportFileManager>();
        protected override string ContentType { get; } = "text/plain";

        public LogReportFileManager(string folderPath) : base(folderPath)
        {
        }
        
        public override IList<FileUploadSettings> GetFiles(DiagnosticsReportDetails details) => GetFiles(details,
            info => info.LastWriteTime.Date > DateTimeOffset.Now.AddDays(-details.Days) &&
                    !info.Name.EndsWith(ProblemReportConstants.DolbyStateDumpSuffix, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Files with a write date before now minus days are deleted. With days 2 at noon on the
        /// 10th, a file from the 8th also goes, since its midnight date falls before noon.
        /// </summary>
        public override void DeleteOlderThan(int days) => Delete(info =>
            info.LastWriteTime.Date < DateTimeOffset.Now.AddDays(-days) &&
            !info.Name.EndsWith(ProblemReportConstants.DolbyStateDumpSuffix, StringComparison.OrdinalIgnoreCase));

        public override void DeleteAll() => Delete(x => !x.Name.EndsWith(ProblemReportConstants.DolbyStateDumpSuffix, StringComparison.OrdinalIgnoreCase));
    }
}
