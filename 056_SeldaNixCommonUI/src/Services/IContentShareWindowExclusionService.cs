/*
 * Reads and sets a window's content share exclusion flags and toggles transition animations and
 * peek preview. Every operation comes in two forms, one taking a WPF Window and one taking a
 * native handle. The toggles answer a pair of a bool and a uint.
 */
using System;
using System.Windows;

namespace SeldaNix.Common.UI.Services
{
	/// <summary>
	/// Reads and writes the content share exclusion flags of a window.
	/// </summary>
	public interface IContentShareWindowExclusionService
	{
		/// <summary>
		/// The Window overloads need the window's native handle, which IWindowStateService reports
		/// as zero until the window has loaded.
		/// </summary>
		ContentShareExclusionQueryResult GetExclusionFlags(Window window);

		ContentShareExclusionQueryResult GetExclusionFlags(IntPtr hwnd);

		ContentShareExclusionSetResult SetExclusionFlags(Window window, ContentShareExclusionFlags flags);

		ContentShareExclusionSetResult SetExclusionFlags(IntPtr hwnd, ContentShareExclusionFlags flags);

		Tuple<bool, uint> SetTransitionAnimationsSupport(Window window, bool enable);

		Tuple<bool, uint> SetTransitionAnimationsSupport(IntPtr hwnd, bool enable);

		Tuple<bool, uint> SetPeekPreviewSupport(Window window, bool enable);

		Tuple<bool, uint> SetPeekPreviewSupport(IntPtr hwnd, bool enable);
	}
}
