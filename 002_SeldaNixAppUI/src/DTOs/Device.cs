namespace SeldaNix.AppUI.DTOs
{
    /// <summary>
    /// A device in a list the user orders by dragging; read from the script's JSON items.
    /// </summary>
    public class Device
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
