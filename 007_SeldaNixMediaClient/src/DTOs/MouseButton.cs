/*
 * Names one mouse button; unlike the MouseButtons flags, these values run 0 to 4.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public enum MouseButton
    {
        Left,
        Middle,
        Right,
        XButton1,
        XButton2
        // common mouse buttons
    }
}
