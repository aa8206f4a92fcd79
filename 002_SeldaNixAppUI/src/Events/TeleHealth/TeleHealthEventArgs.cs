using System;
using SeldaNix.AppUI.DTOs.TeleHealth;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.AppUI.Events.TeleHealth
{
    /// <summary>
    /// Raised when the TeleHealth window has opened, with the page it shows.
    /// </summary>
    public class TeleHealthOpenedEventArgs : EventArgs
    {
        public TeleHealthState State { get; set; }
    }

    /// <summary>
    /// Raised when the TeleHealth window has closed, with the page it showed last.
    /// </summary>
    public class TeleHealthClosedEventArgs : EventArgs
    {
        public TeleHealthState State { get; set; }
    }

    /// <summary>
    /// A request from a window to start, stop or pause content sharing.
    /// </summary>
    public class ContentShareCommandEventArgs : EventArgs
    {
        public ContentShareCommandType ContentShareCommandType { get; set; }

        public ContentShareSettings ContentShareSettings { get; set; }
    }
}
