/*
 * Event data that carries the type of content share request raised.
 */
using System;
using SeldaNix.AppUI.DTOs.ContentSharing;

namespace SeldaNix.AppUI.Events.ContentSharing
{
    public class ContentShareRequestEventArgs : EventArgs 
    {
        public ContentShareRequestType RequestType { get; set; }
    }
}
