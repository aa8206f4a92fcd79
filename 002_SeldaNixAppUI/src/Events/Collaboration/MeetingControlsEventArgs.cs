using System;

namespace SeldaNix.AppUI.Events.Collaboration
{
    /// <summary>
    /// The meeting controls shown or hidden from the remote desktop controller view.
    /// </summary>
    public class MeetingControlsEventArgs : EventArgs
    {
        public MeetingControlsEventArgs(bool showMeetingControls)
        {
            ShowMeetingControls = showMeetingControls;
        }

        public bool ShowMeetingControls { get; }
    }
}
