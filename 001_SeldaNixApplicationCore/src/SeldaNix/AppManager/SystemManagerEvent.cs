using SeldaNix.ReactExtensions.Events;

namespace SeldaNix.AppManager
{
    /// <summary>
    /// A system event sent to script under the name "systemManager_" and its type, e.g. "systemManager_onSessionSwitch".
    /// </summary>
    public class SystemManagerEvent : ReactEvent
    {
        public SystemManagerEvent(SystemManagerEventType eventType)
            : base($"systemManager_{eventType}")
        {
        }
    }
}
