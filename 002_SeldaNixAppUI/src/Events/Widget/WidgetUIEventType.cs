namespace SeldaNix.AppUI.Events.Widget
{
    /// <summary>
    /// Identifies a widget UI event.
    /// </summary>
    public enum WidgetUIEventType
    {
        /// <summary>
        /// Widget opened event.
        /// </summary>
        Opened,

        /// <summary>
        /// Widget closed event.
        /// </summary>
        Closed,

        /// <summary>
        /// Widget layout changed.
        /// </summary>
        LayoutChanged,

        /// <summary>
        /// User webview local stats.
        /// </summary>
        ShowLocalStats,

        // Message event
        MessageSent
    }
}
