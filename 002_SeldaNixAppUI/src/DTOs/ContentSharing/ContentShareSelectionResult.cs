using System;

namespace SeldaNix.AppUI.DTOs.ContentSharing
{
    /// <summary>
    /// Outcome of a share-selection attempt. Only Selected means a choice was made; each other
    /// non-None value names a different way it ended without one.
    /// </summary>
    public enum ContentShareSelectionResult
    {
        /// <summary>
        /// No result. This is the default value.
        /// </summary>
        None,

        /// <summary>
        /// The user selected a content share option.
        /// </summary>
        Selected,

        /// <summary>
        /// The user cancelled the content selection.
        /// </summary>
        UserCanceled,

        /// <summary>
        /// The content selection was aborted.
        /// </summary>
        Aborted,

        /// <summary>
        /// The content selection operation timed out.
        /// </summary>
        Timeout,

        /// <summary>
        /// The content share selection threw an exception.
        /// </summary>
        Exception,
    }
}
