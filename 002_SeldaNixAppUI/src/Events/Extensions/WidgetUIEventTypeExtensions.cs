using SeldaNix.AppUI.Events.Widget;

namespace SeldaNix.AppUI.Events.Extensions
{
    /// <summary>
    /// Names of the widget events as script code listens for them.
    /// </summary>
    public static class WidgetUIEventTypeExtensions
    {
        public static string ToEventName(this WidgetUIEventType eventType)
        {
            return $"widgetUI_{eventType}";
        }
    }
}
