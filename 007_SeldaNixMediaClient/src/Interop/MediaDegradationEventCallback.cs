/*
 * Public callback signature that passes a single string message to its handler.
 */
namespace SeldaNix.MediaClient.Interop
{
    public delegate void MediaDegradationEventCallback(
        string message);
}
