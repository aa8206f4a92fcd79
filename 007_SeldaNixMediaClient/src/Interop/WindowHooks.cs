/*
 * Lists window hook kinds as consecutive integer codes, 0 through 14.
 */
namespace SeldaNix.MediaClient.Interop
{
	public enum WindowHooks
	{
		JOURNALRECORD = 0,
		JOURNALPLAYBACK = 1,
		KEYBOARD = 2,
		GETMESSAGE = 3,
		CALLWNDPROC = 4,
		CBT = 5,
		SYSMSGFILTER = 6,
		MOUSE = 7,
		/// <summary>
		/// From here on the names keep the WH_ prefix; the earlier ones drop it.
		/// </summary>
		WH_HARDWARE = 8,
		WH_DEBUG = 9,
		WH_SHELL = 10,
		WH_FOREGROUNDIDLE = 11,
		WH_CALLWNDPROCRET = 12,
		WH_KEYBOARD_LL = 13,
		WH_MOUSE_LL = 14,
	}
}
