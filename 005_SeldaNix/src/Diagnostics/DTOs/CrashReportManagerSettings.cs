/*
 * Holds the secret string that CrashReportManager.Start passes to AppCenter.Start.
 */
namespace SeldaNix.Diagnostics.DTOs
{
    public class CrashReportManagerSettings
    {
        public string AppSecret { get; set; } = string.Empty;
    }
}
