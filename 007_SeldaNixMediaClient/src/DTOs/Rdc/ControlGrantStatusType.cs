/*
 * Gives the outcome of a control grant request; Granted is zero and the default.
 */
namespace SeldaNix.MediaClient.DTOs.Rdc
{
    public enum ControlGrantStatusType
    {
        Granted,
        Denied
    }
}
