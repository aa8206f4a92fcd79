using System;
using System.Threading.Tasks;
using SeldaNix.SendReportHandler.DTOs;
using SeldaNix.SendReportHandler.Events;

namespace SeldaNix.SendReportHandler.Interfaces
{
    /// <summary>
    /// Sends problem reports, tracks their progress and removes old logs and crash dumps.
    /// </summary>
    public interface IProblemReportManager
    {
        /// <summary>
        /// Gets a value indicating whether this instance is started.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is started; otherwise, <c>false</c>.
        /// </value>
        bool IsStarted { get; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        SendReportConfiguration Configuration { get; set; }

        /// <summary>
        /// Occurs when the send report progress changes.
        /// </summary>
        event EventHandler<SendReportProgressEventArgs> ProgressEvent;

        /// <summary>
        /// Occurs when the upload is completed.
        /// </summary>
        event EventHandler<SendReportCompletedEventArgs> UploadCompletedEvent;

        /// <summary>
        /// Starts this instance.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops this instance.
        /// </summary>
        void Stop();

        /// <summary>
        /// Cancels this action.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Sends the report.
        /// </summary>
        /// <param name="details">The report details.</param>
        /// <returns></returns>
        Task SendReportAsync(DiagnosticsReportDetails details);

        /// <summary>
        /// Generates the direct x diagnostics report.
        /// </summary>
        /// <returns></returns>
        Task GenerateDxDiagReportAsync();

        /// <summary>
        /// Deletes the logs older than #days days.
        /// </summary>
        /// <param name="days">The days.</param>
        /// <returns></returns>
        Task DeleteLogsAsync(int days);

        /// <summary>
        /// Deletes the crash reports older than #days days.
        /// </summary>
        /// <param name="days">The days.</param>
        /// <returns></returns>
        Task DeleteCrashReportsAsync(int days);
    }
}
