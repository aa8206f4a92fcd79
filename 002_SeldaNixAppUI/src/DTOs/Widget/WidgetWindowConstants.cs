namespace SeldaNix.AppUI.DTOs.Widget
{
    /// <summary>
    /// Widget window constants.
    /// </summary>
    public static class WidgetWindowConstants
    {
        /// <summary>
        /// The default width of the window
        /// </summary>
        public const double DefaultWindowWidth = 296;

        /// <summary>
        /// The default height of the window
        /// </summary>
        public const double DefaultWindowHeight = 167;

        /// <summary>
        /// The minimum width of the window
        /// </summary>
        public const double MinimumWindowWidth = 296;

        /// <summary>
        /// The minimum height of the window
        /// </summary>
        public const double MinimumWindowHeight = 167;

        /// <summary>
        /// Minimum width of the content region.
        /// </summary>
        public const double MinimumContentWidth = 240;

        /// <summary>
        /// Minimum height of the content region.
        /// </summary>
        public const double MinimumContentHeight = 135;

        /// <summary>
        /// Default collapsed height of the the window.
        /// </summary>
        public const double MinimumCollapsedHeight = 32;

        /// <summary>
        /// Default toolbar height
        /// </summary>
        public const double ToolBarHeight = 32;
    }
}
