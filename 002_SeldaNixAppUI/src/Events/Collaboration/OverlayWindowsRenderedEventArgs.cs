using System;
using System.Collections.ObjectModel;

namespace SeldaNix.AppUI.Events.Collaboration
{
    /// <summary>
    /// Where one content share overlay window was shown.
    /// </summary>
    public class OverlayWindowInfo
    {
        public string DisplayName { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double Left { get; set; }

        public double Top { get; set; }
    }

    /// <summary>
    /// The content share overlay windows shown, one a screen.
    /// </summary>
    public class OverlayWindowsRenderedEventArgs : EventArgs
    {
        public OverlayWindowsRenderedEventArgs(Collection<OverlayWindowInfo> overlays)
        {
            Overlays = overlays;
        }

        public Collection<OverlayWindowInfo> Overlays { get; }
    }
}
