using ReactNative.Bridge;
using SeldaNix.ReactExtensions.Events;

namespace SeldaNix.ApplicationCore.Events
{
    /// <summary>
    /// An application event sent to script under the name "appManager_" and its type, e.g. "appManager_onFocus".
    /// </summary>
    public class AppManagerEvent : ReactEvent
    {
        public AppManagerEvent(AppManagerEventType eventType)
            : base($"appManager_{eventType}")
        {
        }

        public void Dispatch(ReactContext context)
        {
            Dispatch(context, null);
        }
    }
}
