/*
 * Public callback signature that passes an int messageType together with a string payload.
 */
namespace SeldaNix.MediaClient.Interop
{
    public delegate void RdcEventCallback(
        int messageType, string data);
}
