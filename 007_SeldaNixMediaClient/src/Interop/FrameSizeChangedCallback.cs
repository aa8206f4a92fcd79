/*
 * Internal callback signature taking a surface pointer together with a width and a height.
 */
#region Using Directives

using System;

#endregion

namespace SeldaNix.MediaClient.Interop
{
    delegate void FrameSizeChangedCallback(
        IntPtr surface, int width, int height);
}
