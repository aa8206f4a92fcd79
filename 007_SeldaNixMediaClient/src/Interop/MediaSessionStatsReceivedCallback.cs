/*
 * Internal callback signature that passes a statistics string and an error flag.
 */
namespace SeldaNix.MediaClient.Interop
{
    delegate void MediaSessionStatsReceivedCallback(
        string statistics,
        bool error);
}
