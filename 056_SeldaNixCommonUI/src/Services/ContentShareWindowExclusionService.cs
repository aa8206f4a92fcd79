using System;
using System.Runtime.InteropServices;
using System.Windows;
using SeldaNix.Common.UI.Services;

namespace SeldaNix.Common.UI.Services
{
	public class ContentShareWindowExclusionService : IContentShareWindowExclusionService
	{
		/// <summary>
		/// The index -21 selects the window's user-data slot. Anything else that writes this slot
		/// on the same window will overwrite these flags or be overwritten by them.
		/// </summary>
		private const int GwlUserDataFlag = -21; // GWLP_USERDATA, not defined so used simple definition.
		private const uint E_FAIL = 0x80004005;
		private const int DWMWA_TRANSITIONS_FORCEDISABLED = 3;
		private const int DWMWA_DISALLOW_PEEK = 11;

		/// <summary>
		/// The SetWindowLongPtr and GetWindowLongPtr entry points are exported by 64-bit user32
		/// only, so these imports fail to resolve in a 32-bit process.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

		[DllImport("user32.dll", SetLastError = true)]
		static extern IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex);

		[DllImport("kernel32.dll", SetLastError = true)]
		static extern void SetLastError(uint dwErrorCode);

		[DllImport("dwmapi")]
		static extern int DwmSetWindowAttribute(IntPtr hWnd, int attr, ref int value, int attrLen);

		/// <summary>
		/// Gets the exclusion flags of a window.
		/// </summary>
		/// <param name="window">The window.</param>
		/// <returns>A structure representing the flags, and error code if the flags could not be queried</returns>
		public ContentShareExclusionQueryResult GetExclusionFlags(Window window)
		{
			if (window == null)
			{
				return new ContentShareExclusionQueryResult(false, 0);
			}

			// If the window has no native handle yet, for example before it is shown, Handle is
			// IntPtr.Zero, and the handle overload then reports failure.
			IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;

			return GetExclusionFlags(hwnd);
		}


		/// <summary>
		/// Gets exclusion flags for the given window
		/// </summary>
		/// <param name="hwnd">The window to gather the exclusion flags from</param>
		/// <returns>A structure representing the flags, and error code if the flags could not be queried</returns>
		public ContentShareExclusionQueryResult GetExclusionFlags(IntPtr hwnd)
		{
			if (hwnd == IntPtr.Zero)
			{
				return new ContentShareExclusionQueryResult(false, 0);
			}

			// The last error is cleared first, because a zero return is ambiguous: it is only a
			// failure if the error code also became non-zero.
			SetLastError(0); // clear thread error status

			IntPtr retVal = GetWindowLongPtr(hwnd, GwlUserDataFlag);	// We stuff our flags data into the GWLP_USERDATA field of the window data.

			int errCode = Marshal.GetLastWin32Error(); // gets the thread error status

			// GetWindowLongPtr returns the stored value of GWLP_USERDATA, which in our case may be zero.
			// If the function succeeds, and the returned value is zero, then errCode will be zero too.
			// If the function fails, then errCode will be set as a side effect.
			bool retStatus = (retVal != IntPtr.Zero || errCode == 0);
			// ToInt32 throws OverflowException on a 64-bit handle-sized value that does not fit in
			// 32 bits. Only values written through the 32-bit cast in SetExclusionFlags are
			// guaranteed to fit.
			uint flags = (uint)retVal.ToInt32();

			return new ContentShareExclusionQueryResult(retStatus, flags);
		}

		/// <summary>
		/// Sets the exclusion flags of a window.
		/// </summary>
		/// <param name="window">The window.</param>
		/// <param name="flags">The flags.</param>
		/// <returns>Set result structure, representing the set status and error code if available</returns>
		public ContentShareExclusionSetResult SetExclusionFlags(Window window, ContentShareExclusionFlags flags)
		{
			// None and any negative flag value are rejected with -1 before any native call. This
			// means the flags can never be cleared back to zero through this service.
			if (flags <= ContentShareExclusionFlags.None || window == null)
			{
				return new ContentShareExclusionSetResult(false, -1);
			}

			IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;

			return SetExclusionFlags(hwnd, flags);
		}

		/// <summary>
		/// Sets the exclusion flags of a window.
		/// </summary>
		/// <param name="hwnd">The hwnd.</param>
		/// <param name="flags">The flags.</param>
		/// <returns>Set result structure, representing the set status and error code if available</returns>
		public ContentShareExclusionSetResult SetExclusionFlags(IntPtr hwnd, ContentShareExclusionFlags flags)
		{
			if (flags <= ContentShareExclusionFlags.None || hwnd == IntPtr.Zero)
			{
				return new ContentShareExclusionSetResult(false, -1);
			}

			// The flags are narrowed to int before storing, so a ContentShareExclusionFlags value
			// is expected to fit in 32 bits.
			IntPtr flagsToSet = new IntPtr((int)flags);

			SetLastError(0); // clear thread error status

			IntPtr retVal = SetWindowLongPtr(hwnd, GwlUserDataFlag, flagsToSet);	// We stuff our flags data into the GWLP_USERDATA field of the window data.

			int errCode = Marshal.GetLastWin32Error(); // gets the thread error status

			// SetWindowLongPtr may return the old value of GWLP_USERDATA, which in our case may be zero.
			// If the function succeeds, and the returned old value is zero, then errCode will be zero too.
			// If the function fails and the old value is zero, then it will be set as a side effect.

			return new ContentShareExclusionSetResult((retVal != IntPtr.Zero || errCode == 0), errCode);
		}

		/// <summary>
		/// Sets whether or not the window supports transition animations when showing or hiding.
		/// </summary>
		/// <param name="window">The window.</param>
		/// <param name="enable">If false, the window will "jump" instead of animating when shown or hidden</param>
		/// <returns>Whether or not the set operation was successful, paired with the native error code if available</returns>
		public Tuple<bool,uint> SetTransitionAnimationsSupport(Window window, bool enable)
		{
			if (window == null)
			{
				return new Tuple<bool,uint>(false,E_FAIL);
			}

			IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;

			return SetTransitionAnimationsSupport(hwnd, enable);
		}

		/// <summary>
		/// Sets whether or not the window supports transition animations when showing or hiding.
		/// </summary>
		/// <param name="hwnd">The window handle.</param>
		/// <param name="enable">If false, the window will "jump" instead of animating when shown or hidden</param>
		/// <returns>Whether or not the set operation was successful, paired with the native error code if available</returns>
		public Tuple<bool,uint> SetTransitionAnimationsSupport(IntPtr hwnd, bool enable)
		{
			if (hwnd == IntPtr.Zero)
			{
				return new Tuple<bool,uint>(false, E_FAIL);
			}

			// The attribute is a forced-disable switch, so the value is inverted: enable=true
			// writes 0 and enable=false writes 1.
			int valToSet = enable ? 0 : 1;
			// DwmSetWindowAttribute returns an HRESULT. Casting it to uint keeps failure codes in
			// the same form as E_FAIL, for example 0x80004005, and only S_OK (0) counts as
			// success.
			uint errCode = (uint)DwmSetWindowAttribute(hwnd, DWMWA_TRANSITIONS_FORCEDISABLED, ref valToSet, Marshal.SizeOf(valToSet));

			return new Tuple<bool,uint>(errCode == 0, errCode);
		}

		/// <summary>
		/// Sets whether or not the window supports a "Windows Peek" presentation when showing or hiding.
		/// </summary>
		/// <param name="window">The window.</param>
		/// <param name="enable">If false, the window will not "peek" when the taskbar is hovered</param>
		/// <returns>Whether or not the set operation was successful, paired with the native error code if available</returns>
		public Tuple<bool, uint> SetPeekPreviewSupport(Window window, bool enable)
		{
			if (window == null)
			{
				return new Tuple<bool, uint>(false, E_FAIL);
			}

			IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;

			return SetPeekPreviewSupport(hwnd, enable);
		}

		/// <summary>
		/// Sets whether or not the window supports a "Windows Peek" presentation when showing or hiding.
		/// </summary>
		/// <param name="hwnd">The window handle.</param>
		/// <param name="enable">If false, the window will not "peek" when the taskbar is hovered</param>
		/// <returns>Whether or not the set operation was successful, paired with the native error code if available</returns>
		public Tuple<bool, uint> SetPeekPreviewSupport(IntPtr hwnd, bool enable)
		{
			if (hwnd == IntPtr.Zero)
			{
				return new Tuple<bool, uint>(false, E_FAIL);
			}

			// DWMWA_DISALLOW_PEEK is inverted in the same way: writing 1 removes the window from
			// taskbar peek, and writing 0 allows peek again.
			int valToSet = enable ? 0 : 1;
			uint errCode = (uint)DwmSetWindowAttribute(hwnd, DWMWA_DISALLOW_PEEK, ref valToSet, Marshal.SizeOf(valToSet));

			return new Tuple<bool, uint>(errCode == 0, errCode);
		}
	}
}
