/*
 * Names the renderer kinds an IVideoRenderer reports; None is zero, the default.
 */
namespace SeldaNix.MediaClient.WPF.Rendering
{
    public enum VideoRenderType
    {
        None,
        D3D9,
        Bitmap,
        Unmanaged
    }
}
