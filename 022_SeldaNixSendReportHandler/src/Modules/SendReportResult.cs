/*
 * Names three possible outcomes, with fixed underlying values zero through two.
 */
namespace SeldaNix.SendReportHandler.Modules
{
    public enum SendReportResult
    {
        Success = 0,
        Failed = 1,
        Cancelled = 2
    }
}
