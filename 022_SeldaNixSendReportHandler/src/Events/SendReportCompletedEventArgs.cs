using System;
using SeldaNix.SendReportHandler.DTOs;

namespace SeldaNix.SendReportHandler.Events
{
    public class SendReportCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets send report result.
        /// </summary>
        public SendReportResult Result { get; set; }

        /// <summary>
        /// Gets or sets generated report path.
        /// </summary>
        public string ReportPath { get; set; }

        public SendReportCompletedEventArgs()
        {
        }

        /// <summary>
        /// Result is stored as given, including null.
        /// </summary>
        public SendReportCompletedEventArgs(SendReportResult result, string reportPath)
        {
            Result = result;
            // A null path becomes an empty string so handlers can read ReportPath without a null
            // check.
            ReportPath = reportPath ?? string.Empty;
        }
    }
}
