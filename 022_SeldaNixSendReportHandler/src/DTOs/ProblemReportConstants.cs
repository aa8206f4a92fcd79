/*
 * File-name suffixes marking state-dump zip archives and crash dump files.
 */
namespace SeldaNix.SendReportHandler.DTOs
{
    internal static class ProblemReportConstants
    {
        public const string DolbyStateDumpSuffix = "_dolbyStateDump.zip";

        public const string CrashDumpSuffix = ".dmp";
    }
}
