using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Utilities;
using System;
using System.Diagnostics;

namespace SeldaNix.MediaClient.Interfaces
{
	/// <summary>
	/// Exposes methods, events and properties to manage a client receiver window as the owner of WPF windows presenting
	/// a video view to the client.
	/// </summary>
	public interface IReceiverWindow
	{
		/// <summary>
		/// Raised when the receiver's native window handle changes; holders of the old handle
		/// should refresh.
		/// </summary>
		event EventHandler<ReceiverWindowHandleEventArgs> OnWindowHandleChanged;
		event EventHandler<ReceiverWindowPositionEventArgs> OnWindowPositionChanged;

		HWNDWrapper Window { get; }
		Process Process { get; }
		/// <summary>
		/// Top owner window of the receiver and its process, which may differ from Window and
		/// Process.
		/// </summary>
		HWNDWrapper RootOwnerAncestorWindow { get; }
		Process RootOwnerAncestorProcess { get; }
		string Title { get; }
		RECT Position { get; }
		ICAWindowGeometry Geometry { get; }
	}

	/// <summary>
	/// Exposes basic information about the receiver window.
	/// </summary>
	public interface IReceiverWindowInfo
	{
		/// <summary>
		/// Window native handle.
		/// </summary>
		HWNDWrapper Window { get; }

		/// <summary>
		/// For the purpose of future use. Custom wrapping
		/// type object with information needed for home-brewed
		/// embedding of SeldaNix' video.
		/// </summary>
		ICAWindowGeometry WindowGeometry { get; }
	}
}
