/*
 * Internal callback signature that passes one string, changeData, to its handler.
 */
#region Using Directives


#endregion

namespace SeldaNix.MediaClient.Interop
{
    delegate void MediaDeviceEventCallback(
        string changeData);
}
