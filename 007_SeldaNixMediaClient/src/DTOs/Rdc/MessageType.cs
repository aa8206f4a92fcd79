/*
 * Classifies remote desktop control messages, covering request, release, grant, cursor, timeout
 * and manager state changes.
 */
namespace SeldaNix.MediaClient.DTOs.Rdc
{
    public enum MessageType
    {
        Requested,
        Released,
        StatusGranted,
        Indication,
        CursorChanged,

        RequestTimeout,
        RdcManagerStateChanged
    }
}
