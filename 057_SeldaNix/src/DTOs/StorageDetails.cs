namespace SeldaNix.DTOs
{
    /// <summary>
    /// Storage details handed to the UI with its initial properties.
    /// </summary>
    public class StorageDetails
    {
    }
}
