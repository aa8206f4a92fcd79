/*
 * Lists remote desktop control session states; Initializing is zero, so it is the default.
 */
namespace SeldaNix.MediaClient.DTOs.Rdc
{
    public enum RdcSessionState
    {
        Initializing,
        Deinitializing,
        Deinitialized,
        Requested,
        SessionActive,
        Releasing,
        Idle
    }
}
