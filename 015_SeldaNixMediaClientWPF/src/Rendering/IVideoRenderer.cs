/*
 * Contract for drawing a VideoFrame into a WPF Image; it also reports its render type, exposes a
 * frame copier and can clear or reset an Image.
 */
using System.Windows.Controls;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.WPF.Rendering
{
    public interface IVideoRenderer
    {
        VideoRenderType RenderType { get; }

        IVideoFrameCopier Copier { get; }

        void Render(Image image, VideoFrame videoFrame);

        void Clear(Image image);

        void Reset(Image image);
    }
}
