/*
 * A single mouse button by index; the values run from 0 to 4 and are not bits.
 */
namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The MouseButton
    /// </summary>
    public enum MouseButton
    {
        Left = 0,
        Middle = 1,
        Right = 2,
        XButton1 = 3,
        XButton2 = 4
    }
}
