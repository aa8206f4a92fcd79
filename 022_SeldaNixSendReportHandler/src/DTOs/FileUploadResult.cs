/*
 * Outcome of a file upload: succeeded, failed or cancelled.
 */
namespace SeldaNix.SendReportHandler.DTOs
{
    public enum FileUploadResult
    {
        Success,

        Failed,

        Cancelled
    }
}
