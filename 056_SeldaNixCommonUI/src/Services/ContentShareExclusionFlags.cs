using System;

namespace SeldaNix.Common.UI.Services
{
	/// <summary>
	/// Flags stored on a window that tell content sharing what to leave out of a capture.
	/// </summary>
	[Flags]
	public enum ContentShareExclusionFlags
	{
		None = 0,
		ScreenShare = 1,
		Screenshare = ScreenShare,
		WindowShare = 2,
		TabShare = 4,
		Webcam = 8,
		Playback = 16,
		ExcludeFromCapture = 32,
		ExcludeFromCaptureDuringScreenSharing = 64,
		ExcludeCursor = 128
	}
}
