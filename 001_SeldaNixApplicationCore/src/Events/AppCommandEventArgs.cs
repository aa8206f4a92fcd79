using System;
using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// A menu command that was invoked.
    /// </summary>
    public sealed class AppCommandEventArgs : EventArgs
    {
        public AppCommand Command { get; set; }
    }
}
