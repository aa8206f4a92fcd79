namespace SeldaNix.MediaClient.WPF.Rendering
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.WPF.Exceptions;
    using SeldaNix.MediaClient.WPF.Extensions;

    /// <summary>
    /// Represents a video renderer using the <see cref="ImageSource" />
    /// property of an <see cref="Image" /> control.
    /// </summary>
    public sealed class SoftwareBitmapVideoRenderer : IVideoRenderer
    {
        // Flag to indicate that the object has been disposed
        private bool disposedValue;
        private WriteableBitmap imageSource;

        #region Properties

        /// <inheritdoc />
        /// <summary>
        /// Gets the current video render type.
        /// </summary>
        /// <remarks>See <see cref="T:SeldaNix.MediaClient.WPF.Rendering.VideoRenderType" />.</remarks>
        /// <returns></returns>
        public VideoRenderType RenderType
        {
            get
            {
                // This renderer reports Bitmap, while ARGBVideoRenderer reports Unmanaged for
                // frames that pass the same check.
                return VideoRenderType.Bitmap;
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets a new instance of a video frame copier.
        /// </summary>
        /// <remarks>See <see cref="T:SeldaNix.MediaClient.WPF.Rendering.IVideoFrameCopier" />.</remarks>
        /// <returns></returns>
        public IVideoFrameCopier Copier
        {
            get
            {
                // The copier is built from the bitmap current at that moment. That bitmap is null
                // before the first frame and after a reset or failure.
                return new SoftwareBitmapVideoFrameCopier(this.imageSource);
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        /// <summary>
        /// Renders a video frame in an image control.
        /// </summary>
        /// <param name="image">An image control. </param>
        /// <param name="videoFrame">A video frame.</param>
        /// <returns></returns>
        public void Render(Image image, VideoFrame videoFrame)
        {
            // Local Function ResetImageSource
            void ResetImageSource()
            {
                // Used on both the null-bitmap path and the error path, so the cache and the
                // control are always reset together.
                this.imageSource = null;
                image.Source = null;
            }
            // Front Validation - the media frame must be a software bitmap
            if (videoFrame == null || !videoFrame.HasSoftwareBitmap())
            {
                // This is thrown before any state changes, so the last frame stays shown.
                throw new FrameRenderingException("Render video has failed - No video frame or frame of unexpected type");
            }
            
            // Starting Point - the image source is null
            var bitmap = videoFrame.SoftwareBitmap;
            // A null bitmap blanks the display and returns without error, unlike a frame of the
            // wrong type, which throws.
            if (bitmap== null)
            {
                ResetImageSource();
                return;
            }

            string error = null;
            // Every frame gets a new WriteableBitmap from ToWriteableBitmap, which is assigned to
            // the control. Nothing is reused between frames, unlike the other renderers.
            try
            {
                // Convert the software bitmap to a (GDI) bitmap
                image.Source = this.imageSource = bitmap.ToWriteableBitmap();
            }

            catch (Exception zEx)
            {
                // The message embeds the full exception text, including the stack trace, because
                // only a string is passed on.
                error = $"Failed to render video frame - {zEx}";
            }

            // Remove source on error
            if (error != null)
            {
                ResetImageSource();
                throw new FrameRenderingException(error);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Clears the last video frame (if any) rendered by the current video <paramref name="image" />.
        /// </summary>
        /// <param name="image">An image control that has been used to render video frames.</param>
        /// <returns></returns>
        public void Clear(Image image)
        {
            // Clear the image source
            if (image != null)
            {
                image.Source = null;
            }

            // Clear and Reset do the same thing here. No buffer is kept, so there is nothing else
            // to release.
            this.imageSource = null;
        }

        /// <inheritdoc />
        /// <summary>
        /// Resets the current video <paramref name="image" /> - this might involve clearing an associated texture source.
        /// </summary>
        /// <param name="image">An image control. </param>
        /// <returns></returns>
        public void Reset(Image image)
        {
            // Clear the image source
            if (image != null)
            {
                image.Source = null;
            }

            this.imageSource = null;
        }

        #endregion

        #region IDisposable Support

        private void Dispose( bool bDisposing )
        {
            if (!this.disposedValue)
            {
                if (bDisposing)
                {
                    // Release managed resources

                    // Release the image source
                    this.imageSource = null;
                }
                // Set on the finalizer path too, so a later Dispose call does nothing.
                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizes the current instance of the <see cref="T:SeldaNix.MediaClient.WPF.Rendering.SoftwareBitmapVideoRenderer" /> class.
        /// </summary>
        ~SoftwareBitmapVideoRenderer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes the resources allocated by the current instance.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);

            // Suppress the further execution of the finalizer
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
