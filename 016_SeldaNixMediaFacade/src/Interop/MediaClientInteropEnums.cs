namespace SeldaNix.MediaFacade.Interop
{
    static partial class MediaClientInteropTypes
    {
        /// <summary>
        /// The kinds of media stream the engine starts and reports, as it numbers them.
        /// </summary>
        public enum MediaStreamType
        {
            Camera = 0,
            ScreenShare = 1,
            ProprietaryApp = 2,
            AudioFilePlayback = 3,
            RemoteDesktopControl = 4,
            ClosedCaption = 5
        }

        /// <summary>
        /// The kinds of remote desktop control event the engine sends, as it numbers them.
        /// </summary>
        public enum RdcEventType
        {
            MouseKeyDown = 0,
            MouseKeyUp = 1,
            MouseDoubleClick = 2,
            MouseMove = 3,
            MouseDrag = 4,
            KeyDown = 5,
            KeyUp = 6,
            MouseScroll = 7,
            ClipboardUploadStatus = 8
        }
    }
}
