/*
 * Internal callback signature that passes a stream type and a stream index as ints.
 */
#region Using Directives


#endregion

namespace SeldaNix.MediaClient.Interop
{
    delegate void MediaStreamAttachedCallback(
        int streamType, int streamIndex);
}
