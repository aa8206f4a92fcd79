/*
 * Represents the whole virtual desktop as an always-visible geometry with no owning window, built
 * from WPF system parameters at construction. Its region covers every monitor. For example, left
 * -1920, top 0, width 3840 and height 1080 give bounds (-1920, 0, 1920, 1080).
 */
using System.Windows;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.WindowTracking.WindowTracking
{
    internal class ScreenGeometry : IVisualGeometry
    {
        public ScreenGeometry()
        {
            Bounds = new RECT(SystemParameters.VirtualScreenLeft,
                              SystemParameters.VirtualScreenTop, 
                              SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth,
                              SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight);
        }

        public RECT Bounds { get; }

        public bool IsVisible { get => true; }

        public HWNDWrapper Window
        {
            get => null;
        }

        public HRGNWrapper CreateRegion()
        {
            return new HRGNWrapper(Bounds);
        }

        #region Debugging

        public override string ToString()
        {
            return Bounds.ToString();
        }

        public string ToExtendedString()
        {
            return $"Screen: {Bounds}";
        }

        #endregion
    }
}
