namespace SeldaNix.MediaClient.WPF.Rendering
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.WPF.Exceptions;

    /// <summary>
    /// Represents an <para>ARGBA</para> video renderer.
    /// </summary>
    public sealed class ARGBVideoRenderer : IVideoRenderer
    {
        // Flag to indicate that the object has been disposed
        private bool disposedValue;

        // Instance members
        private WriteableBitmap imageSource;
        /// <summary>
        /// This buffer is reused across frames and reallocated only when the incoming BufferSize
        /// changes, so video at a steady size allocates once. frameBufferSize records its length.
        /// </summary>
        private byte[] frameBuffer;
        private int frameBufferSize ;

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
                // This renderer reports Unmanaged, while SoftwareBitmapVideoRenderer reports
                // Bitmap for frames that pass the same HasSoftwareBitmap check.
                return VideoRenderType.Unmanaged;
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
                // Each access builds a new copier from the bitmap current at that moment. That
                // bitmap is null before the first frame and after Clear, Reset or a failure.
                return new ARGBVideoFrameCopier(this.imageSource);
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
        public unsafe void Render(Image image, VideoFrame videoFrame)
        {
            // This throws before the try block, so the cached bitmap and the control are left as
            // they were.
            if (videoFrame == null || !videoFrame.HasSoftwareBitmap())
            {
                throw new FrameRenderingException("Failed to render video frame - No video frame or frame of unexpected type");
            }

            try
            {
                // Check for creation of image source - if the image source has not been created, create it
                bool bStartRender = false;

                // Extract the media frame pointer and the buffer size
                UnmanagedFrameReference frameRef = videoFrame.SoftwareBitmap.UnmanagedFrame;
                IntPtr bitmapData = frameRef.Buffer;
                int bitmapSize = frameRef.BufferSize;
                int lWidth = frameRef.Width;
                int lHeight = frameRef.Height;

                // Check that the bitmap is actually available
                if (bitmapData == IntPtr.Zero || bitmapSize <= 0)
                {
                    // A null buffer or non-positive size skips the frame silently. The previous
                    // frame stays on screen and no error is raised.
                    return;
                }

                // Check that the dimensions match - if not, the image must be recreated anew
                if (this.imageSource != null && (this.imageSource.PixelHeight != lHeight || this.imageSource.PixelWidth != lWidth))
                {
                    // A resolution change discards the bitmap. The block below then creates one at
                    // the new size and flags it for assignment to the control.
                    this.imageSource = null;
                }

                // Create the image source of needbe
                if (this.imageSource == null)
                {
                    // Create an image source 
                    this.imageSource = new WriteableBitmap(lWidth, lHeight, 96, 96, PixelFormats.Pbgra32, null);
                    // Image.Source is assigned only when a new bitmap is made. Later frames write
                    // into the bitmap already on screen.
                    bStartRender = true;
                }


                // Check for resize of the frame buffer - if the frame buffer has not been create or it does not have the right size, create it
                if (this.frameBuffer == null || this.frameBufferSize != bitmapSize)
                {
                    // Release the existing buffer
                    this.frameBuffer = null;

                    // Create a new buffer
                    this.frameBuffer = new byte[bitmapSize];
                    this.frameBufferSize = bitmapSize;
                }

                // The native frame is copied into managed memory because WritePixels is called
                // with a byte array. The copy length is BufferSize, which is independent of width
                // and height. WritePixels then reads lHeight rows of 4 * lWidth bytes. For 640x480
                // that is a stride of 2560 and 1,228,800 bytes, so a smaller BufferSize makes
                // WritePixels throw and the catch resets the display.
                unsafe
                {
                    // Convert the IntPtr to a byte*
                    byte* pImage = (byte*)bitmapData.ToPointer();

                    // Create an unmanaged stream that wraps the image
                    using (UnmanagedMemoryStream bitmapStream = new UnmanagedMemoryStream(pImage, bitmapSize, bitmapSize, FileAccess.ReadWrite))
                    {
                        // Read the bytes from the image to the buffer
                        bitmapStream.Read(this.frameBuffer, 0, bitmapSize);
                    }
                }

                // Compute the stride - for 1 pixel, there are [4] bytes
                int lStride = 4 * lWidth;

                // Write the frame
                this.imageSource.WritePixels(new Int32Rect(0, 0, lWidth, lHeight), this.frameBuffer, lStride, 0);

                // Check for render start - if so, set the image source
                if (bStartRender)
                {
                    image.Source = this.imageSource;
                }
            }
            catch (Exception ex)
            {
                // Any failure drops both the cached bitmap and the control's source, so the next
                // frame builds a fresh bitmap. The original exception is kept as the inner
                // exception.
                this.imageSource = null;
                image.Source = null;
                throw new FrameRenderingException("Failed to render video frame", ex);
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

            // The cached bitmap is dropped even when image is null, so the next Render recreates
            // it and reassigns Image.Source. The frame buffer is kept.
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

            // The frame buffer survives a reset as well. Only Dispose releases it.
            this.imageSource = null;
        }

        #endregion

        #region IDisposable Support

        private void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    // Release managed resources

                    // Release the image source
                    this.imageSource = null;
                }

                // Release the buffer
                this.frameBuffer = null;
                // This also runs on the finalizer path. It only drops references to managed
                // arrays.
                this.frameBufferSize = 0;

                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizes the current instance of the <see cref="T:SeldaNix.MediaClient.WPF.Rendering.ARGBVideoRenderer" /> class.
        /// </summary>
        ~ARGBVideoRenderer()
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
