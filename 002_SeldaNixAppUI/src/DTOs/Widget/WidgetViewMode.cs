namespace SeldaNix.AppUI.DTOs.Widget
{
    /// <summary>
    /// Widget view mode.
    /// </summary>
    public enum WidgetViewMode
    {
        /// <summary>
        /// Widget in default view mode.
        /// </summary>
        Default,

        /// <summary>
        /// Widget in picture-in-picture view mode.
        /// </summary>
        PictureInPicture,

        /// <summary>
        /// Widget in VerticallyStacked view mode.
        /// </summary>
        VerticallyStacked,

        /// <summary>
        /// Widget in VerticallyStacked weather person view mode.
        /// </summary>
        VerticallyStackedWeatherPersonMode
    }
}
