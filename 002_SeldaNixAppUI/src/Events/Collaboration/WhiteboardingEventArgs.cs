using System;
using SeldaNix.Whiteboarding;

namespace SeldaNix.AppUI.Events.Collaboration
{
    /// <summary>
    /// A whiteboard or annotation session that started or is to stop.
    /// </summary>
    public class WhiteboardingEventArgs : EventArgs
    {
        public DrawingMode Target { get; set; }

        /// <summary>
        /// What started the session, as script named it.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Whether the content share stops with the session.
        /// </summary>
        public bool StopSharing { get; set; }
    }
}
