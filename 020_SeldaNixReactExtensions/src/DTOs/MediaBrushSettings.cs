namespace SeldaNix.ReactExtensions.DTOs
{
    /// <summary>
    /// The settings of a window background brush, as script code sends them; its callers read no member yet.
    /// </summary>
    public class MediaBrushSettings
    {
    }
}
