namespace SeldaNix.AppUI.Events.Annotation
{
    /// <summary>
    /// Identifies an annotation UI event.
    /// </summary>
    public enum AnnotationUIEventType
    {
        /// <summary>
        /// Annotation opened event.
        /// </summary>
        Opened,

        /// <summary>
        /// Annotation closed event.
        /// </summary>
        Closed,

        /// <summary>
        /// ContentShareCommandEvent event
        /// </summary>
        ContentShareCommandEvent
    }
}
