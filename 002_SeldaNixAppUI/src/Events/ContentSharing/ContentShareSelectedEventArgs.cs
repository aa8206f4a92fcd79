/*
 * Event data that carries the ContentShareSelection chosen for sharing.
 */
using System;
using SeldaNix.AppUI.DTOs.ContentSharing;

namespace SeldaNix.AppUI.Events.ContentSharing
{
    public class ContentShareSelectedEventArgs : EventArgs 
    {
        public ContentShareSelection Selection { get; set; }
    }
}
