namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Microsoft.Win32.SafeHandles;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a handle to a region object.
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public class HRGNWrapper : IDisposable
    {
        /// <summary>
        /// The disposed flag.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Gets handle to the region object.
        /// </summary>
        /// <value>
        /// The HRGN.
        /// </value>
        public IntPtr HRGN { get; private set; }

        /// <summary>
        /// Default constructor of the RegionWrapper object.
        /// Creates an empty region (0, 0, 0, 0).
        /// </summary>
        public HRGNWrapper()
        {
            // A zero-size rectangle gives a valid empty region that later calls can combine into.
            var handle = NativeMethods.CreateRectRgn(0, 0, 0, 0);
            if (handle == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "CreateRectRgn failed.");
            }

            HRGN = handle;
        }

        /// <summary>
        /// Constructor.
        /// Creates a copy of the current HwndBase host window clipping region.
        /// </summary>
        /// <param name="hwnd">The host windows handle.</param>
        public HRGNWrapper(IntPtr hwnd)
        {
            if (hwnd == IntPtr.Zero)
            {
                throw new ArgumentNullException("hwnd");
            }

            // GetWindowRgn copies into an existing region, so an empty target must be created
            // first.
            var hrgn = NativeMethods.CreateRectRgn(0, 0, 0, 0);
            if (hrgn == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "CreateRectRgn failed.");
            }

            var ret = NativeMethods.GetWindowRgn(hwnd, hrgn);
            // With no window region or an empty one, the temporary handle is freed and HRGN stays
            // zero. Later calls then pass a zero handle to GDI.
            if (ret == RegionFlag.NULLREGION || ret == 0)
            {
                NativeMethods.DeleteObject(hrgn);
                return;
            }

            HRGN = hrgn;
        }

        /// <summary>
        /// Constructor.
        /// Creates a region from RECT structure.
        /// </summary>
        /// <param name="rect">The rectangle.</param>
        public HRGNWrapper(RECT rect)
        {
            var handle = NativeMethods.CreateRectRgnIndirect(ref rect);
            if (handle == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "CreateRectRgnIndirect failed.");
            }

            HRGN = handle;
        }

        /// <summary>
        /// Constructor.
        /// Creates a copy of another region object.
        /// </summary>
        /// <param name="region">The region to make a copy of.</param>
        public HRGNWrapper(HRGNWrapper region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            var hrgn = NativeMethods.CreateRectRgn(0, 0, 0, 0);
            if (hrgn == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "CreateRectRgn failed.");
            }

            // RGN_COPY ignores the second source, so a zero handle is passed for it. The new
            // handle is independent of the source's lifetime.
            var ret = NativeMethods.CombineRgn(hrgn, region.HRGN, IntPtr.Zero, CombineRgnMode.RGN_COPY);
            if (ret == 0)
            {
                // The handle is freed before throwing; the constructor does not finish, so Dispose
                // would never reach it.
                NativeMethods.DeleteObject(hrgn);
                throw new Win32Exception(Marshal.GetLastWin32Error(), "CombineRgn failed.");
            }

            HRGN = hrgn;
        }

        /// <summary>
        /// Constructor.
        /// Recreates a region from the region data.
        /// </summary>
        /// <param name="regionData">The region data.</param>
        public HRGNWrapper(RegionData regionData)
        {
            if (regionData == null)
            {
                throw new ArgumentNullException("regionData", "RegionData argument is required!");
            }

            // Allocate all the memory we're going to need.
            var length = Marshal.SizeOf(typeof(RGNDATAHEADER)) + Marshal.SizeOf(typeof(RECT)) * regionData.Count;
            var bytes = Marshal.AllocHGlobal(length);

            try
            {
                var rgnDataHeader = new RGNDATAHEADER
                {
                    dwSize = (uint) Marshal.SizeOf(typeof(RGNDATAHEADER)),
                    iType = 0u,
                    nCount = (uint) regionData.Count,
                    nRgnSize = (uint) (Marshal.SizeOf(typeof(RECT)) * regionData.Count),
                    rcBound = regionData.Bound
                };

                var ptr = bytes;

                // Copy the header down the wire...
                Marshal.StructureToPtr(rgnDataHeader, ptr, false);
                ptr += Marshal.SizeOf(typeof(RGNDATAHEADER));

                // Copy each rectangle down the wire...
                foreach (var rect in regionData.Data)
                {
                    Marshal.StructureToPtr(rect, ptr, false);
                    ptr += Marshal.SizeOf(typeof(RECT));
                }

                // ExtCreateRegion copies the data, so the buffer can be freed in finally even
                // after success.
                var handle = NativeMethods.ExtCreateRegion(IntPtr.Zero, length, bytes);
                if (handle == IntPtr.Zero)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "CreateRectRgn failed.");
                }

                HRGN = handle;
            }
            finally
            {
                // Free what we allocated.
                Marshal.FreeHGlobal(bytes);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The handle is freed only when disposing is true, and there is no finalizer,
                    // so an instance that is never disposed leaks its GDI region.
                    if (HRGN != IntPtr.Zero)
                    {
                        NativeMethods.DeleteObject(HRGN);
                        HRGN = IntPtr.Zero;
                    }
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Releases all resource used by this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Excludes the specified region.
        /// </summary>
        /// <param name="region">The region to exclude.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">Failed to exclude region.</exception>
        public void Exclude(HRGNWrapper region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region", "Region argument is required!");
            }

            // The result is written back into this region's own handle, so this object changes in
            // place while the argument is left unchanged.
            var ret = NativeMethods.CombineRgn(HRGN, HRGN, region.HRGN, CombineRgnMode.RGN_DIFF);
            if (ret == 0)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "CombineRgn failed.");
            }
        }

        /// <summary>
        /// Offsets the specified region.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">Failed to offset region.</exception>
        public void Offset(int x, int y)
        {
            var ret = NativeMethods.OffsetRgn(HRGN, x, y);
            if (ret == 0)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "OffsetRgn failed.");
            }
        }

        /// <summary>
        /// Gets the region data.
        /// </summary>
        /// <returns>The raw region data</returns>
        /// <exception cref="System.ComponentModel.Win32Exception">Failed to GetRegionData.</exception>
        public RegionData GetRegionData()
        {
            var dataPointer = IntPtr.Zero;

            try
            {
                // Get buffer size
                var dwCount = NativeMethods.GetRegionData(HRGN, 0, IntPtr.Zero);
                if (dwCount == 0)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "GetRegionData failed.");
                }

                // Allocate it
                dataPointer = Marshal.AllocHGlobal(dwCount);

                // Query all the region data
                if (NativeMethods.GetRegionData(HRGN, dwCount, dataPointer) == 0)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "GetRegionData failed.");
                }

                // Copy header
                var header = (RGNDATAHEADER) Marshal.PtrToStructure(dataPointer, typeof(RGNDATAHEADER));

                // Copy rectangle data (if any)
                var rects = new List<RECT>();
                var nextRectPtr = dataPointer + Marshal.SizeOf(typeof(RGNDATAHEADER));
                for (var i = 0; i < header.nCount; i++)
                {
                    rects.Add((RECT) Marshal.PtrToStructure(nextRectPtr, typeof(RECT)));
                    nextRectPtr += Marshal.SizeOf(typeof(RECT));
                }

                return new RegionData(header.rcBound, rects);
            }
            finally
            {
                // Cleanup allocated ptr
                if (dataPointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(dataPointer);
                }
            }
        }

        /// <summary>
        /// Performs an implicit conversion.        
        /// </summary>
        /// <param name="region">The region.</param>
        /// <returns>An IntPtr representing the region</returns>
        public static implicit operator IntPtr(HRGNWrapper region)
        {
            // A null wrapper converts to a zero handle instead of throwing.
            return region != null ? region.HRGN : IntPtr.Zero;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="region1">The region1.</param>
        /// <param name="region2">The region2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(HRGNWrapper region1, HRGNWrapper region2)
        {
            return Equals(region1, region2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="region1">The region1.</param>
        /// <param name="region2">The region2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(HRGNWrapper region1, HRGNWrapper region2)
        {
            return !Equals(region1, region2);
        }

        /// <summary>
        /// Equals the specified region1.
        /// </summary>
        /// <param name="region1">The region1.</param>
        /// <param name="region2">The region2.</param>
        /// <returns>
        ///   <c>true</c> if the specified objects are equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool Equals(HRGNWrapper region1, HRGNWrapper region2)
        {
            // The casts to object force reference comparison; the overloaded == would otherwise
            // call back into this method without end.
            if ((object) region1 == null || (object) region2 == null)
            {
                return (object) region1 == (object) region2;
            }

            // Two wrappers are equal only if they hold the same handle, not if their regions cover
            // the same area. Two wrappers both holding zero handles are equal.
            return region1.HRGN == region2.HRGN;
        }

        /// <summary>
        /// Compares the other region to this region.
        /// </summary>
        /// <param name="obj">The object to compare with this region.</param>
        /// <returns>
        ///   <c>true</c> if the specified objects are equal; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(this, obj as HRGNWrapper);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // ToInt32 throws OverflowException in a 64-bit process when the handle value does not
            // fit in 32 bits.
            return HRGN.ToInt32();
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The cast to int shows only the lower 32 bits and can throw in a 64-bit process when
            // the handle does not fit.
            return $"{(int)HRGN:X8}";
        }
    }
}
