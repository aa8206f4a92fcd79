using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaClient.Interfaces
{
	/// <summary>
	/// Interface defines a factory for a custom type of windows marked as
	/// <see cref="IVideoWindow"/> used to render media stream views.
	/// </summary>
	public interface IVideoWindowFactory
	{
		/// <summary>
		/// Creates a new cropped window to render a media stream.
		/// This window will own WPF window rendering a video view object.
		/// </summary>
		IVideoWindow CreateWindow(IMediaStream mediaStream);

		/// <summary>
		/// Creates a new cropped window to render a media stream with a given parent window.
		/// This window will own WPF window rendering a video view object.
		/// </summary>
		IVideoWindow CreateWindow(IMediaStream mediaStream, HWNDWrapper parentWindow);
	}
}
