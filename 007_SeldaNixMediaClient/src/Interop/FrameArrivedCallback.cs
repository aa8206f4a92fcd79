/*
 * Internal callback signature taking a surface pointer, a width, a height and an unsigned csrc.
 */
#region Using Directives

using System;

#endregion

namespace SeldaNix.MediaClient.Interop
{
    delegate void FrameArrivedCallback(
        IntPtr surface, int width, int height, uint csrc);
}
