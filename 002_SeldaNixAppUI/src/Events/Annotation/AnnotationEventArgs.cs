using System;
using SeldaNix.AppUI.DTOs.Annotation;

namespace SeldaNix.AppUI.Events.Annotation
{
    /// <summary>
    /// Raised when the annotation window has opened, with the window's state.
    /// </summary>
    public class AnnotationOpenedEventArgs : EventArgs
    {
        public AnnotationWindowState State { get; set; }
    }

    /// <summary>
    /// Raised when the annotation window has closed, with the window's last state.
    /// </summary>
    public class AnnotationClosedEventArgs : EventArgs
    {
        public AnnotationWindowState State { get; set; }
    }
}
