namespace SeldaNix.AppUI.DTOs.Widget
{
    /// <summary>
    ///  App widget viewport aspect ratio mode.
    /// </summary>
    public enum WidgetAspectRatioMode
    {
        /// <summary>
        /// Default aspect ratio.
        /// </summary>
        Default,

        /// <summary>
        /// Wide aspect ratio.
        /// </summary>
        Extended
    }
}
