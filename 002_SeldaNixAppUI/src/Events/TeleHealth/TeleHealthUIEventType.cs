namespace SeldaNix.AppUI.Events.TeleHealth
{
    /// <summary>
    /// Identifies a TeleHealth UI event.
    /// </summary>
    public enum TeleHealthUIEventType
    {
        /// <summary>
        /// TeleHealth opened event.
        /// </summary>
        Opened,

        /// <summary>
        /// TeleHealth closed event.
        /// </summary>
        Closed,

        /// <summary>
        /// ContentShareCommandEvent event
        /// </summary>
        ContentShareCommandEvent
    }
}
