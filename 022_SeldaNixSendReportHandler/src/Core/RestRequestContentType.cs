/*
 * Whether a REST request carries plain-text content or another kind.
 */
namespace SeldaNix.SendReportHandler.Core
{
    public enum RestRequestContentType
    {
        PlainText,

        Other
    }
}
