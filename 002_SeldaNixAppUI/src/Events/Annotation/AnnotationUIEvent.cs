using SeldaNix.ReactExtensions.Events;

namespace SeldaNix.AppUI.Events.Annotation
{
    /// <summary>
    /// An annotation window event sent to script under the name "annotationUI_" and its type, e.g. "annotationUI_Opened".
    /// </summary>
    public class AnnotationUIEvent : ReactEvent
    {
        public AnnotationUIEvent(AnnotationUIEventType eventType)
            : base($"annotationUI_{eventType}")
        {
        }
    }
}
