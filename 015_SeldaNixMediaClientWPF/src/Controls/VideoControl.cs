using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.WPF.Controls
{
    /// <summary>
    /// A view that shows one video stream: it holds the media frame source bound to it and starts
    /// it. Drawing the frames is the renderer's part, which is a plain stand-in here: the control
    /// counts the frames that arrive and draws nothing.
    /// </summary>
    public class VideoControl : ContentControl
    {
        /// <summary>
        /// Gets the id that names this view in window tracking, logs and events.
        /// </summary>
        public Guid TrackingID { get; } = Guid.NewGuid();

        /// <summary>
        /// Gets or sets how the video fills the view.
        /// </summary>
        public Stretch StretchMode { get; set; } = Stretch.Uniform;

        /// <summary>
        /// Gets or sets the effect applied to the video, such as a blur.
        /// </summary>
        public Effect VideoEffect { get; set; }

        /// <summary>
        /// Gets or sets whether the last frame stays shown after the source is detached.
        /// </summary>
        public bool ShouldRetainLastFrame { get; set; }

        public bool FlipHorizontally { get; set; }

        public bool FlipVertically { get; set; }

        /// <summary>
        /// Gets or sets whether the view shows its stream's diagnostics over the video.
        /// </summary>
        public bool ShowDiagnostics { get; set; }

        /// <summary>
        /// Gets the frame source bound to this view; null when none is.
        /// </summary>
        public IMediaFrameSource MediaFrameSource { get; private set; }

        /// <summary>
        /// Gets how many frames arrived from the bound source.
        /// </summary>
        public long FrameCount { get; private set; }

        /// <summary>
        /// Binds the frame source to this view and starts it; a source bound before is detached.
        /// </summary>
        public void Attach(IMediaFrameSource mediaFrameSource)
        {
            if (mediaFrameSource == null)
            {
                throw new ArgumentNullException(nameof(mediaFrameSource));
            }

            Detach();
            MediaFrameSource = mediaFrameSource;
            MediaFrameSource.FrameArrived += OnFrameArrived;
            MediaFrameSource.Start();
        }

        /// <summary>
        /// Unbinds the frame source and returns it (null when none was bound).
        /// </summary>
        public IMediaFrameSource Detach()
        {
            var mediaFrameSource = MediaFrameSource;
            if (mediaFrameSource != null)
            {
                mediaFrameSource.FrameArrived -= OnFrameArrived;
                MediaFrameSource = null;
            }

            return mediaFrameSource;
        }

        private void OnFrameArrived(object sender, System.EventArgs e)
        {
            FrameCount++;
        }
    }
}
