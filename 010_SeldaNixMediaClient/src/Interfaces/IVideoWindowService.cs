using SeldaNix.MediaClient.Utilities;
using System;

namespace SeldaNix.MediaClient.Interfaces
{
	/// <summary>
	/// Exposes methods, events, and objects controlling a collection of IVideoWindow objects created and owned by this service.
	/// This service is unaware of other video windows opened by other instances of this module.
	/// Events raised by this service are invoked on the invoking thread. There are no guarantees regarding exceptions being thrown
	/// from the events.
	/// </summary>
	public interface IVideoWindowService
	{
		/// <summary>
		/// Receiver window currently used as parent for the video windows.
		/// </summary>
		IReceiverWindow ReceiverWindow { get; }
		event EventHandler ScreenChangedEvent;

		// Receiver Window
		void UpdateParentWindow(IReceiverWindowInfo receiverWindowInfo);

		/// <summary>
		/// Windows are identified by the IVideoWindowInfo passed; DestroyWindow and UpdateWindow
		/// act on a window made here.
		/// </summary>
		void CreateWindow(IVideoWindowInfo videoWindowInfo);
		void DestroyWindow(IVideoWindowInfo videoWindowInfo);
		void UpdateWindow(IVideoWindowInfo updatedVideoWindowInfo);
	}
}
