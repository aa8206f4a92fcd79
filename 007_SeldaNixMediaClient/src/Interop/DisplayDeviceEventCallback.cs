/*
 * Internal callback signature that carries two flags: layoutChanged and endSharing.
 */
namespace SeldaNix.MediaClient.Interop
{
    delegate void DisplayDeviceEventCallback(
        bool layoutChanged,
        bool endSharing);
}
