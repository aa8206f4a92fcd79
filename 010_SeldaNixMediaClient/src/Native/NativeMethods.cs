using System;
using System.Runtime.InteropServices;

namespace SeldaNix.MediaClient.Native
{
	/// <summary>
	/// Win32 imports used to keep the PC awake during media use.
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// The SetThreadExecutionState function enables an application to inform the system that
		/// it is in use, thereby preventing the system from entering sleep or turning off the display
		/// while the application is running.
		/// </summary>
		/// <param name="esFlags">One of the flags specifying behavior of the thread</param>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);

		/// <summary>
		/// Used for behaviors of SetThreadExecutionState
		/// </summary>
		[Flags]
		public enum EXECUTION_STATE : uint
		{
			ES_AWAYMODE_REQUIRED = 0x00000040,
			/// <summary>
			/// Combined with other flags, ES_CONTINUOUS keeps the state until it is called again;
			/// without it the request only resets the idle timer once.
			/// </summary>
			ES_CONTINUOUS = 0x80000000,
			ES_DISPLAY_REQUIRED = 0x00000002,
			ES_SYSTEM_REQUIRED = 0x00000001
		}

	}
}
