using System;
using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// The shutdown that was requested.
    /// </summary>
    public sealed class ShutdownRequestedEventArgs : EventArgs
    {
        public ShutdownParams Params { get; set; }
    }
}
