/*
 * Combines mouse buttons as bit flags in a ushort; for example, Left | Right is 1 + 4 = 5, and
 * None (0) means no button.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SeldaNix.MediaClient.DTOs
{
    [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32", Justification = "Should be as is")]
    [Flags]
    public enum MouseButtons : ushort
    {
        None = 0,
        Left = 1,
        Middle = 1 << 1,
        Right = 1 << 2,
        XButton1 = 1 << 3,
        XButton2 = 1 << 4

    }
}
