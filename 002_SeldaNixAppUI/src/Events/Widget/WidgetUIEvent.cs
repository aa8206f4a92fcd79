using ReactNative.Bridge;
using SeldaNix.AppUI.Events.Extensions;
using SeldaNix.ReactExtensions.Events;

namespace SeldaNix.AppUI.Events.Widget
{
    /// <summary>
    /// A widget event sent to script under the name "widgetUI_" and its type, e.g. "widgetUI_Opened".
    /// </summary>
    public class WidgetUIEvent : ReactEvent
    {
        public WidgetUIEvent(WidgetUIEventType eventType)
            : base(eventType.ToEventName())
        {
        }

        /// <summary>
        /// Sends the event to script with no data.
        /// </summary>
        public void Dispatch(ReactContext context)
        {
            Dispatch(context, null);
        }
    }
}
