/*
 * Event data for a cancelled content share; it carries no values.
 */
using System;

namespace SeldaNix.AppUI.Events.ContentSharing
{
    public class ContentShareCanceledEventArgs : EventArgs { }
}
