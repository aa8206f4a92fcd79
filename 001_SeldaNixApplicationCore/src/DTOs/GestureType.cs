namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// The menu item gesture type.
    /// </summary>
    public enum GestureType
    {
        None,
        Shortcut,
        LongTap,
        Push
    }
}
