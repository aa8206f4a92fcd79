namespace SeldaNix.MediaClient.WPF.Rendering
{
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Copies the last frame that the ARGB video renderer drew into its bitmap.
    /// </summary>
    public class ARGBVideoFrameCopier : IVideoFrameCopier
    {
        private readonly WriteableBitmap imageSource;

        public ARGBVideoFrameCopier(WriteableBitmap imageSource)
        {
            this.imageSource = imageSource;
        }

        /// <summary>
        /// Gets a frozen copy of the last frame, or null when nothing was drawn.
        /// </summary>
        public BitmapSource GetLastFrame()
        {
            if (imageSource == null)
            {
                return null;
            }

            var copy = new WriteableBitmap(imageSource);
            copy.Freeze();
            return copy;
        }
    }
}
