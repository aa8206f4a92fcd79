using System;
using System.Diagnostics.CodeAnalysis;
using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// This class wraps a Win32 HRGN, which represents a region in a window.
    /// It should be disposed after it's no longer serving its purpose.
    /// </summary>
    internal class ClippingRegion : IDisposable
    {
        /// <summary>
        /// This field represents the region which the class wraps.
        /// </summary>
        internal HRGNWrapper Region { get; }
        /// <summary>
        /// Only the constructors set this, so Offset and Exclude leave it as the bound recorded at
        /// construction.
        /// </summary>
        internal RECT Rectangle { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        internal ClippingRegion(VisualGeometry element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element", "Element argument is required!");
            }

            Region = element.CreateRegion();
            Rectangle = element.Bound;
        }
        internal ClippingRegion(RECT rect)
        {
            Region = new HRGNWrapper(rect);
            Rectangle = rect;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        internal ClippingRegion(ClippingRegion region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region", "Region argument is required!");
            }
            Rectangle = region.Rectangle;
            // A source without a native handle is rebuilt from its rectangle. Otherwise the handle
            // is copied and then shifted by the rectangle's top-left corner. For example, Left 10
            // and Top 20 move the copy 10 right and 20 down.
            if (region.Region.HRGN == IntPtr.Zero)
            {
                Region = new HRGNWrapper(Rectangle);
            }
            else
            {
                Region = new HRGNWrapper(region.Region);
                Region.Offset(region.Rectangle.Left, region.Rectangle.Top);
            }
        }

        #region IDisposable Support
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Invesigate")]
        protected virtual void Dispose(bool disposing)
        {
            // The native region is released only through Dispose(), since this class declares no
            // finalizer.
            if (disposing)
            {
                Region.Dispose();    // Dispose Windows resource
            }
        }

        /// <summary>
        /// This function is IDisposable
        /// member. 
        /// 
        /// REFERENCE:
        /// https://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// This method excludes the given region from this region.
        /// </summary>
        /// <param name="region">
        /// This parameter is the region, which we want to exclude from this region.
        /// </param>
        internal void Exclude(ClippingRegion region)
        {
            // Nothing happens when Region is null. A null argument hands null on to the wrapper's
            // Exclude.
            Region?.Exclude(region?.Region);
        }

        internal void Offset(int x, int y)
        {
            Region?.Offset(x, y);
        }

        internal RegionData GetRegionData()
        {
            // Returns null when Region is null.
            return Region?.GetRegionData();
        }
    }
}
