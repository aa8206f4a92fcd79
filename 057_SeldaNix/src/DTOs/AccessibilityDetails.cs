namespace SeldaNix.DTOs
{
    /// <summary>
    /// Accessibility details handed to the UI with its initial properties.
    /// </summary>
    public class AccessibilityDetails
    {
    }
}
