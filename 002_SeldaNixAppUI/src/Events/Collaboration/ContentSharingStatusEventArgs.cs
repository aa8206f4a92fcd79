using System;
using SeldaNix.AppUI.DTOs.Collaboration;

namespace SeldaNix.AppUI.Events.Collaboration
{
    /// <summary>
    /// The content share's new status (active, paused or stopped).
    /// </summary>
    public class ContentSharingStatusEventArgs : EventArgs
    {
        public ContentSharingStatusEventArgs(UiContentShareStatus contentShareStatus)
        {
            ContentShareStatus = contentShareStatus;
        }

        public UiContentShareStatus ContentShareStatus { get; }
    }
}
