/*
 * Distinguishes key press from key release; KeyDown is zero and thus the default value.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public enum KeyActionType
    {
        KeyDown,
        KeyUp
    }
}
