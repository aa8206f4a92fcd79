/*
 * Wraps a window handle as an IVisualGeometry. Its rectangle and visibility are captured once, at
 * construction. Visibility requires that the window is visible, not cloaked, not matched by the
 * BlackList, and not transparent. GetFrontWindows lazily yields the windows that can sit in front
 * of this one, as new WindowGeometry objects.
 */
using SeldaNix.MediaClient.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SeldaNix.WindowTracking.WindowTracking
{
	#region Source code for WindowGeometry class
	internal class WindowGeometry : IVisualGeometry
	{
		public WindowGeometry(HWNDWrapper window)
		{
			if (window == null)
			{
				throw new ArgumentNullException("window", "Window argument is required!");
			}
			this.Window = window;
			this.Bounds = Window.WindowRect;
			this.IsVisible = this.Window.IsVisible && !this.Window.IsCloacked && !BlackList.Instance.Match(this.Window) && !this.Window.IsTransparent;
		}

		public RECT Bounds { get; }
		public bool IsVisible { get; }
		public HWNDWrapper Window { get; }

		/// <summary>
		/// Lazy iterator, so the z-order is read only when the caller enumerates. For the window
		/// and then each parent ancestor, it yields every previous sibling via GetPrevWindow. It
		/// then yields the window's own children, starting from GetChildWindow and following
		/// GetNextWindow.
		/// </summary>
		public IEnumerable<IVisualGeometry> GetFrontWindows()
		{
			HWNDWrapper currentWindow = this.Window;
			while (currentWindow != null)
			{
				// Get front child windows
				HWNDWrapper prevWindow = currentWindow.GetPrevWindow();
				while (prevWindow != null)
				{
					yield return new WindowGeometry(prevWindow);
					prevWindow = prevWindow.GetPrevWindow();
				}

				// Get front parent windows
				currentWindow = currentWindow.GetParentAncestor();
			}

			// Get child windows
			currentWindow = this.Window.GetChildWindow();
			while (currentWindow != null)
			{
				yield return new WindowGeometry(currentWindow);
				currentWindow = currentWindow.GetNextWindow();
			}
		}

		public HRGNWrapper CreateRegion()
		{
			// Built from the current WindowRect rather than the stored Bounds, so the two can
			// differ if the window has moved since construction.
			return new HRGNWrapper(this.Window.WindowRect);
		}

		public override string ToString()
		{
			return this.Window.ToString();
		}

		public string ToExtendedString()
		{
			// A handle that no longer identifies a window gets a fixed text instead of queries on
			// a dead window.
			if (this.Window == null || !this.Window.IsWindow)
			{
				return "Not a window";
			}

			var process = this.Window.Process;
			var result = "Window: {" +
				$" HWND: {this.Window}" +
				$", Visible: {this.Window.IsVisible}" +
				$", Cloacked: {this.Window.IsCloacked}" +
				$", IsForeground: {this.Window.IsForeground}" +
				$", Process: {process?.Id} \"{process?.ProcessName}\"" +
				$", Bounds: {this.Window.WindowRect}" +
				$", Class: \"{this.Window.ClassName}\"" +
				$", Styles: {this.Window.Style}, {this.Window.ExStyle}" +
				" }";

			return result;
		}
	}
	#endregion
}
