using SeldaNix.ReactExtensions.Events;

namespace SeldaNix.AppUI.Events.TeleHealth
{
    /// <summary>
    /// A TeleHealth window event sent to script under the name "teleHealthUI_" and its type, e.g. "teleHealthUI_Opened".
    /// </summary>
    public class TeleHealthUIEvent : ReactEvent
    {
        public TeleHealthUIEvent(TeleHealthUIEventType eventType)
            : base($"teleHealthUI_{eventType}")
        {
        }
    }
}
