/*
 * Exposes the send report handler module held by a package.
 */
namespace SeldaNix.SendReportHandler.Interfaces
{
    public interface ISendReportHandlerPackage
    {
        ISendReportHandlerModule SendReportHandlerModule { get; }
    }
}
