/*
 * Internal callback signature that passes an eventType string and an eventData string.
 */
#region Using Directives


#endregion

namespace SeldaNix.MediaClient.Interop
{
    delegate void MediaEventCallback(
        string eventType, string eventData);
}
