namespace SeldaNix.AppUI.DTOs.Widget
{
    /// <summary>
    /// Layout states of the floating call window. Unknown is the first member, so an unset layout
    /// reads as Unknown.
    /// </summary>
    public enum WidgetWindowLayout
    {
        /// <summary>
        /// The layout is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The window has no title bar, which indicates that the user is not in a call.
        /// </summary>
        Empty,

        /// <summary>
        /// The window shows both the title bar and remote video.
        /// </summary>
        Video,

        /// <summary>
        /// The window shows the title bar only, not including remote video.
        /// </summary>
        NoVideo,

        NoOneSharingVideo,

        LonelyScreen,

        /// <summary>
        /// The title bar is collapsed (most common when sharing)
        /// </summary>
        Collapsed,
    }
}
