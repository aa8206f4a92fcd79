using static SeldaNix.MediaClient.Native.NativeMethods;

namespace SeldaNix.MediaClient.Utilities.WPF
{
	/// <summary>
	/// Keeps the display and the system awake while a media session is connected.
	/// </summary>
	public static class ScreenSaverUtilities
	{
		/// <summary>
		/// Disables the screen saver and sleep until <see cref="EnableScreenSaver"/> is called.
		/// </summary>
		public static void DisableScreenSaver()
		{
			SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS | EXECUTION_STATE.ES_DISPLAY_REQUIRED | EXECUTION_STATE.ES_SYSTEM_REQUIRED);
		}

		/// <summary>
		/// Clears the display and system requirements set by <see cref="DisableScreenSaver"/>.
		/// </summary>
		public static void EnableScreenSaver()
		{
			SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS);
		}
	}
}
