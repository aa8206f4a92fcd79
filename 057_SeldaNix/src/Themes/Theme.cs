namespace SeldaNix.DTOs
{
    /// <summary>
    /// The contrast themes; the value is what the UI bundle's contrast markers carry.
    /// </summary>
    public enum Theme
    {
        Default = 0,
        Black = 1,
        White = 2
    }

    /// <summary>
    /// Changes applied on top of a theme.
    /// </summary>
    public enum ThemeModifier
    {
        Vdi
    }
}
