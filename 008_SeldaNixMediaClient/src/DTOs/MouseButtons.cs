using System;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The MouseButtons. RemoteControl server implementation had to use ushort instead of byte
    /// due to https://github.com/JamesNK/Newtonsoft.Json/issues/2086
    /// </summary>
    [Flags]
    public enum MouseButtons : ushort
    {
        /// <summary>
        /// Each button is its own bit, so several pressed buttons combine, for example Left | Right
        /// gives 5.
        /// </summary>
        None = 0,
        Left = 1,
        Middle = 2,
        Right = 4,
        XButton1 = 8,
        XButton2 = 16
    }
}
