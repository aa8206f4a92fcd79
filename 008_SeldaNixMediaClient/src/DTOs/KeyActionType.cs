namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The KeyActionType
    /// </summary>
    public enum KeyActionType
    {
        /// <summary>
        /// This enum has no converter attribute, so it serializes as a number by default.
        /// </summary>
        KeyDown = 0,
        KeyUp = 1
    }
}
