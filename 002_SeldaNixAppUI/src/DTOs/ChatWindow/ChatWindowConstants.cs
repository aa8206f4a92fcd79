namespace SeldaNix.AppUI.DTOs.ChatWindow
{
    /// <summary>
    /// Default width equals the minimum, so the window opens at its narrowest size.
    /// </summary>
    public static class ChatWindowConstants
    {
        /// <summary>
        /// The minimum width of the window
        /// </summary>
        public const double MinimumWindowWidth = 340;

        /// <summary>
        /// The minimum height of the window
        /// </summary>
        public const double MinimumWindowHeight = 240;

        /// <summary>
        /// The default width of the window
        /// </summary>
        public const double DefaultWindowWidth = 340;

        /// <summary>
        /// The default height of the window
        /// </summary>
        public const double DefaultWindowHeight = 360;
    }
}
