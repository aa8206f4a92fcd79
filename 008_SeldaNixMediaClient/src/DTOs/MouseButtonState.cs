namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The MouseButtonState
    /// </summary>
    public enum MouseButtonState
    {
        /// <summary>
        /// Released is 0, so an unset state reads as released.
        /// </summary>
        Released = 0,
        Pressed = 1
    }
}
