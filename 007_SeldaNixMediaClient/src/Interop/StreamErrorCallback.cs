/*
 * Internal callback signature that passes an int error code and a string message.
 */
#region Using Directives


#endregion

namespace SeldaNix.MediaClient.Interop
{
    delegate void StreamErrorCallback(
        int errorCode, string errorMessage);
}
