/*
 * Names the reset events used to signal manager disposal, session activation and request arrival.
 */
namespace SeldaNix.MediaClient.DTOs.Rdc
{
    public enum RdcManualResetEventType
    {
        ManagerDisposed,
        SessionActive,
        RequestArrived,
    }
}
