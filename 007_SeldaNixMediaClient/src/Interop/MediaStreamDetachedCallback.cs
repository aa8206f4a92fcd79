/*
 * Internal callback with the same int streamType and streamIndex shape as the attached callback.
 */
namespace SeldaNix.MediaClient.Interop
{
    delegate void MediaStreamDetachedCallback(
        int streamType, int streamIndex);
}
