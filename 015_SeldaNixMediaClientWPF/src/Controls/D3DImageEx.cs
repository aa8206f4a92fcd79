/*
 * Extends the WPF Direct3D image surface so its current back buffer can be kept as a snapshot on
 * request and later read out as PNG bytes.
 */
namespace SeldaNix.MediaClient.WPF.Controls
{
    using System;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;

    using SeldaNix.MediaClient.WPF.Utilities;

    public class D3DImageEx :
        D3DImage
    {
        public Boolean EnableFrameRecording { get; set; }
        public BitmapSource LastFrameSource { get; private set; }
        /// <summary>
        /// Encodes afresh on each read, and is null while no snapshot is held.
        /// </summary>
        public Byte[] LastFrameData { get { return this.GetLastFrameData(); } }

        public void ClearFrame()
        {
            this.LastFrameSource = null;
        }

        /// <summary>
        /// Copies only while recording is enabled; otherwise the earlier snapshot, or null, stays.
        /// </summary>
        public void SaveFrame()
        {
            if (this.EnableFrameRecording)
            {
                this.LastFrameSource = this.CopyBackBuffer();
            }
        }

        private Byte[] GetLastFrameData()
        {
            if (this.LastFrameSource == null)
            {
                return null;
            }
            return BitmapUtilities.BitmapToBytes(this.LastFrameSource);
        }
    }
}
