using SeldaNix.SendReportHandler.DTOs;

namespace SeldaNix.SendReportHandler.Interfaces
{
    /// <summary>
    /// The methods that script code calls on the send report module.
    /// </summary>
    public interface ISendReportHandlerModule
    {
        void cancel();

        void deleteLogs(int days);

        void deleteCrashReports(int days);

        void sendReport(DiagnosticsReportDetails details);

        void generateDxDiag();
    }
}
