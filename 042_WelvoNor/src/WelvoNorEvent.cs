/*
 * Wraps one SeldaNixEventType so native code can emit data under its mapped JavaScript name
 * through React Native's device event emitter.
 */
using ReactNative;
using ReactNative.Bridge;
using ReactNative.Modules.Core;

namespace WelvoNor
{
    internal class WelvoNorEvent
    {
        private readonly SeldaNixEventType eventType;
        public WelvoNorEvent(SeldaNixEventType eventType)
        {
            this.eventType = eventType;
        }
        public string EventName
        {
            // Recomputed from the mapping switch on every read.
            get { return eventType.GetJavaScriptEventName(); }
        }
        public void Dispatch(ReactContext context, object data)
        {
            context.GetJavaScriptModule<RCTDeviceEventEmitter>()
            .emit(EventName, data);
        }
    }
}
