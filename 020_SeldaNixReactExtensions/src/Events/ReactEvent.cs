using ReactNative.Bridge;
using ReactNative.Modules.Core;

namespace SeldaNix.ReactExtensions.Events
{
    /// <summary>
    /// Represents an extremely common React-style event wrapper and a mechanism to dispatch the event.
    /// </summary>
    public class ReactEvent
    {
        /// <summary>
        /// Gets the logical event type in React.
        /// </summary>
        public string EventName { get; }

        /// <summary>
        /// Instantiates an instance of the ReactEvent class.
        /// </summary>
        /// <param name="eventType">The event which is to be triggered.</param>
        public ReactEvent(string eventType)
        {
            EventName = eventType;
        }

        /// <summary>
        /// Dispatch the event to the React.NET framework.
        /// </summary>
        /// <param name="context">The context containing the device event emitter.</param>
        /// <param name="data">The data to send along with the event.</param>
        public void Dispatch(ReactContext context, object data)
        {
            // The name is passed as given, so script listeners must use exactly this string. A
            // null context throws here; data goes over the bridge unchanged.
            context.GetJavaScriptModule<RCTDeviceEventEmitter>().emit(EventName, data);
        }
    }
}
