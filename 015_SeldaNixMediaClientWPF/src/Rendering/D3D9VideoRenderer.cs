namespace SeldaNix.MediaClient.WPF.Rendering
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;

    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.WPF.Exceptions;

    /// <summary>
    /// Represents a Direct3D 9 video renderer.
    /// </summary>
    public sealed class D3D9VideoRenderer : IVideoRenderer
    {
        #region Instance Members

        // The timeout used when locking the Direct3D 9 image surface
        private readonly Duration surfaceLockDuration = new Duration(TimeSpan.FromMilliseconds(50));

        // Flag to indicate that the object has been disposed
        private bool disposedValue;
        /// <summary>
        /// Created once and kept across frames. Only a render failure or Reset replaces it, while
        /// Clear keeps it and only detaches the surface.
        /// </summary>
        private D3D9Image imageSource;

        #endregion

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
                return VideoRenderType.D3D9;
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
                return new D3D9VideoFrameCopier(this.imageSource);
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
            // Validate - the media frame must be a D3D9 backbuffer
            if (videoFrame == null || !videoFrame.HasDirect3DSurface())
            {
                throw new FrameRenderingException("Failed to render video frame - No video frame or frame of unexpected type");
            }

            // Extract the media frame pointer and the pitch
            nint backBuffer = videoFrame.Direct3DSurface?.Surface ?? IntPtr.Zero;

            // Check that an image source was created - if no image source was created, create it
            if (this.imageSource == null)
            {
                // Assigned to the control only on creation. Later frames swap the back buffer of
                // the same D3D9Image.
                this.imageSource = new D3D9Image();
                image.Source = this.imageSource;
            }

            string error = null;
            try
            {
                // Try to lock image buffer
                if (this.imageSource.TryLock(this.surfaceLockDuration))
                {
                    // TryLock waits up to 50 ms, and on timeout the frame is dropped without an
                    // error. Passing true enables WPF's software fallback when hardware rendering
                    // is not available.
                    this.imageSource.SetBackBuffer(D3DResourceType.IDirect3DSurface9, backBuffer, true);

                    // [ SPARK-33253 ] Force the rendering to occur since the marked area may not appear after a while (e.g., 5 seconds)
                    if (backBuffer != IntPtr.Zero)
                    {
                        // Marking the whole surface dirty makes WPF present the new content, so
                        // the picture keeps updating. This is skipped for Zero, where no surface
                        // is attached.
                        this.imageSource.AddDirtyRect(new Int32Rect(0, 0, this.imageSource.PixelWidth,
                            this.imageSource.PixelHeight));
                    }
                }
            }
            catch (Exception)
            {
                // Only the handle goes into the message, and the caught exception is not attached.
                // X8 pads to at least eight digits, so 0x1A2B3C prints as 0x001A2B3C, while larger
                // values print in full.
                error = $"Failed to render video frame with backbuffer[0x{(ulong)backBuffer:X8}]";
            }
            finally
            {
                this.imageSource?.Unlock();
            }
            // Remove source on error
            if (error != null)
            {
                // The throw waits until after the finally block, so the surface is unlocked before
                // the image is detached and the error raised.
                this.imageSource = null;
                image.Source = null;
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
            // The field is read into a local once, so the lock and unlock act on the same
            // instance.
            D3D9Image imageSource = this.imageSource;
            try
            {
                // Try to lock image buffer
                if ((imageSource != null) && imageSource.TryLock(this.surfaceLockDuration))
                {
                    // Detaching with Zero blanks the picture but keeps the D3D9Image on the
                    // control, so the next Render reuses it. There is no catch here, so lock or
                    // back-buffer exceptions reach the caller.
                    imageSource.SetBackBuffer(D3DResourceType.IDirect3DSurface9, IntPtr.Zero);
                }
            }
            finally
            {
                imageSource?.Unlock();
            }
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

            // Unlike Clear, this drops the D3D9Image, so the next Render creates a new one and
            // reassigns Image.Source.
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
                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizes the current instance of the <see cref="T:SeldaNix.MediaClient.WPF.Rendering.D3D9VideoRenderer" /> class.
        /// </summary>
        ~D3D9VideoRenderer()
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
