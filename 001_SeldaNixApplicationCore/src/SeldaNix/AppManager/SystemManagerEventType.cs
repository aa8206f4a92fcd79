/*
 * System event kinds for session switches and endings, display-settings changes and power-mode
 * changes.
 */
namespace SeldaNix.AppManager
{
    public enum SystemManagerEventType
    {
        onSessionSwitch,
        onSessionEnding,
        onSessionEnded,
        onDisplaySettingsChanging,
        onDisplaySettingsChanged,
        onPowerModeChanged,
    }
}
