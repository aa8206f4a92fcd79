namespace SeldaNix.AppUI.DTOs.ContentSharing
{
    /// <summary>
    /// Kind of request carried by ContentShareRequestEventArgs.RequestType.
    /// </summary>
    public enum ContentShareRequestType
    {
        /// <summary>
        /// No request. This is the default value.
        /// </summary>
        None,

        /// <summary>
        /// A request to prompt for a desktop content share selection.
        /// </summary>
        PromptForDesktopSelection,
    }
}
