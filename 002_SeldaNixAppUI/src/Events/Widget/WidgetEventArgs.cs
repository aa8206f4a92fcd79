using System;
using Newtonsoft.Json;
using SeldaNix.AppUI.DTOs.Widget;

namespace SeldaNix.AppUI.Events.Widget
{
    /// <summary>
    ///     The widget window has been opened
    /// </summary>
    public class WidgetOpenedEventArgs : EventArgs
    {
        public WidgetInfo Info { get; set; }

        public object UserData { get; set; }
    }

    /// <summary>
    ///     The widget window has been closed
    /// </summary>
    public class WidgetClosedEventArgs : EventArgs
    {
        public WidgetInfo Info { get; set; }

        public object UserData { get; set; }
    }

    /// <summary>
    ///     The remote video layout of the widget has changed (sent to script code as JSON)
    /// </summary>
    public class WidgetLayoutChangedEventArgs : EventArgs
    {
        public WidgetLayoutChangedEventArgs(WidgetRemoteLayoutDetails remoteLayoutDetails)
        {
            RemoteLayoutDetails = remoteLayoutDetails;
        }

        [JsonProperty("remoteLayoutDetails")]
        public WidgetRemoteLayoutDetails RemoteLayoutDetails { get; }
    }

    /// <summary>
    ///     The widget's audio mute button has been pressed
    /// </summary>
    public class WidgetAudioMuteEventArgs : EventArgs
    {
        public bool IsMuted { get; set; }
    }

    /// <summary>
    ///     The widget's video mute button has been pressed
    /// </summary>
    public class WidgetVideoMuteEventArgs : EventArgs
    {
        public bool IsMuted { get; set; }
    }

    /// <summary>
    ///     The widget's stop presentation button has been pressed
    /// </summary>
    public class WidgetStopPresentationEventArgs : EventArgs
    {
    }

    /// <summary>
    ///     The widget asks to bring the main application window back
    /// </summary>
    public class WidgetRestoreAppEventArgs : EventArgs
    {
    }
}
