/*
 * Gives one mouse button's state; Released is zero and the default.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public enum MouseButtonState
    {
        Released,
        Pressed
    }
}
