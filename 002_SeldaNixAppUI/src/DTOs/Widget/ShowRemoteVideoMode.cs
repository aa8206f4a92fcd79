/*
 * Remote video display choice, including a weather person presenting mode.
 */
namespace SeldaNix.AppUI.DTOs.Widget
{
    public enum ShowRemoteVideoMode
    {
        ShowRemoteVideo,
        NoRemoteVideo,
        WeatherPersonModePresenting
    }
}
