/*
 * Window event kinds covering focus, unload, movement and size, window state, pointer and keyboard
 * focus, input idleness, and menu or help commands.
 */
namespace SeldaNix.ApplicationCore.Events
{
    public enum WindowManagerEventType
    {
        onFocus,
        onBlur,
        onBeforeUnload,
        onUnload,
        onLocationChanged, // onMove
        onResize,
        onStateChanged,
        onMinimized,
        onMaximized,
        onRestored,
        onKeyboardFocusWithinChanged,
        onMouseOver,
        onMouseOut,
        onInputActive,
        onInputIdle,
        onMenuCommandInvoked,
        onHelpCommandInvoked
    }
}
