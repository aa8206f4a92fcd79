using System;
using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// The restart that was requested.
    /// </summary>
    public sealed class RestartRequestedEventArgs : EventArgs
    {
        public RestartParams Params { get; set; }
    }
}
