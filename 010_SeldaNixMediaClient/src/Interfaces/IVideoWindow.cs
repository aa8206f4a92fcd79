using SeldaNix.MediaClient.Utilities;
using System.Windows;

namespace SeldaNix.MediaClient.Interfaces
{
	/// <summary>
	/// Interface defines methods and properties standardizing the behavior of a Window
	/// to render media stream views.
	/// </summary>
	public interface IVideoWindow
	{
		/// <summary>
		/// A WPF window object owned by the module.
		/// Used for access to properties limited to WPF windows only.
		/// </summary>
		Window Window { get; }

		/// <summary>
		/// An unsafe wrapper to native window's 4-byte object for easier use.
		/// </summary>
		HWNDWrapper HWND { get; }

		/// <summary>
		/// Informs if a request to destroy the window has been issued and
		/// the window is in its closing state.
		/// </summary>
		bool IsClosing { get; }

		/// <summary>
		/// Informs if the window has been closed or not.
		/// </summary>
		bool IsClosed { get; }

		/// <summary>
		/// Same as Window's IsVisible property in Windows Presentation Model.
		/// </summary>
		bool IsVisible { get; }

		/// <summary>
		/// Requests the module to close and destroy the window.
		/// </summary>
		void Close();

		/// <summary>
		/// Issues a request to show the WPF Window.
		/// </summary>
		void Show();

		/// <summary>
		/// Issues a request to hide the WPF Window.
		/// </summary>
		void Hide();

		/// <summary>
		/// Issues a request to resize and reposition the window in WPF pixel space.
		/// </summary>
		void Move(int left, int top, int width, int height);

		/// <summary>
		/// Sets a clip region using region data.
		///  <see cref="RegionData"/>
		/// </summary>
		void SetClipRegion(RegionData regionData);

		/// <summary>
		/// Sets a window's native parent.
		/// </summary>
		void SetParent(HWNDWrapper parent);

		/// <summary>
		/// Updates a video window's scale factors and offsets.
		/// </summary>
		void SetVideoScaleAndOffset(double scale, double horizontalOffset, double verticalOffset);
	}
}
