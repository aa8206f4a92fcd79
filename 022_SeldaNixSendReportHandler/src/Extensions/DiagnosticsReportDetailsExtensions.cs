using SeldaNix.SendReportHandler.DTOs;
using System;

namespace SeldaNix.SendReportHandler.Extensions
{
    public static class DiagnosticsReportDetailsExtensions
    {
        /// <summary>
        /// Gets report file upload path.
        /// </summary>
        /// <param name="details">The report to get upload path from.</param>
        /// <returns>The report upload path.</returns>
        public static string GetReportFileUploadPath(this DiagnosticsReportDetails details)
        {
            // A null details object has no path to build, so it is rejected rather than returning
            // a partial path.
            if (details == null)
            {
                throw new ArgumentNullException(nameof(details), $"Details argument is required!");
            }

            // Identity that is null, empty or whitespace is left out, so "crash" with stamp "t1"
            // gives "crash/t1"; with identity "u7" it gives "crash/u7/t1".
            return string.IsNullOrWhiteSpace(details.Identity) ?
                string.Concat(details.Category, "/", details.TimeStamp) :
                string.Concat(details.Category, "/", details.Identity, "/", details.TimeStamp);
        }
    }
}
