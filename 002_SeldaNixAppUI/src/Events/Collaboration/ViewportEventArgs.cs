using System;

namespace SeldaNix.AppUI.Events.Collaboration
{
    /// <summary>
    /// Smart sizing (fit the remote desktop to the view) switched on or off.
    /// </summary>
    public class ViewportEventArgs : EventArgs
    {
        public ViewportEventArgs(bool isSmartSizing)
        {
            IsSmartSizing = isSmartSizing;
        }

        public bool IsSmartSizing { get; }
    }
}
