using System;
using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// A key combination that was pressed or released.
    /// </summary>
    public sealed class ShortcutEventArgs : EventArgs
    {
        public ShortcutEventArgs(ShortcutCommand command)
        {
            Command = command;
        }

        public ShortcutCommand Command { get; }
    }
}
