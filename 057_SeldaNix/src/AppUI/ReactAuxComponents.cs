namespace SeldaNix.AppUI.WPF.DTOs
{
    /// <summary>
    /// The names of the UI components that can open in auxiliary windows.
    /// </summary>
    public static class ReactAuxComponents
    {
        public const string Chat = "chat";

        public const string People = "people";
    }
}
