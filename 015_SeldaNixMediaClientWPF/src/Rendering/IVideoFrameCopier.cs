/*
 * Exposes one method that returns a frame as a WPF BitmapSource.
 */
using System.Windows.Media.Imaging;

namespace SeldaNix.MediaClient.WPF.Rendering
{
    public interface IVideoFrameCopier
    {
        BitmapSource GetLastFrame();
    }
}
