/*
 * Bit flags for a key's state; Down | Toggled combine to 3.
 */
using System;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The KeyStates
    /// </summary>
    [Flags]
    public enum KeyStates
    {
        None = 0,
        Down = 0x0001,
        Toggled = 0x0002
    }
}
