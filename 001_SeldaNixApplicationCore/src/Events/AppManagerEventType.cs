/*
 * Application-level event kinds for focus, blur and exit notifications.
 */
namespace SeldaNix.ApplicationCore.Events
{
    public enum AppManagerEventType
    {
        onFocus,
        onBlur,
        onExit
    }
}
