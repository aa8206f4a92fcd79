// Stand-in for react-native-windows: view events, the emitter that carries them to script, and the dispatcher.
using System;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;

namespace ReactNative.UIManager.Events
{
    /// <summary>An event raised by a view, addressed to script by the view's tag.</summary>
    public abstract class Event : IDisposable
    {
        protected Event(int viewTag)
        {
            ViewTag = viewTag;
            Timestamp = TimeSpan.FromTicks(DateTime.UtcNow.Ticks);
        }

        public int ViewTag { get; }
        public TimeSpan Timestamp { get; }
        public abstract string EventName { get; }
        public virtual bool CanCoalesce => false;
        public abstract void Dispatch(RCTEventEmitter eventEmitter);

        public virtual void Dispose()
        {
        }
    }

    /// <summary>Carries view events to script; calls are handed to the context's listeners.</summary>
    public sealed class RCTEventEmitter : JavaScriptModuleBase
    {
        public void receiveEvent(int targetTag, string eventName, JObject @event)
        {
            Invoke(nameof(receiveEvent), targetTag, eventName, @event);
        }
    }

    public class EventDispatcher
    {
        private readonly ReactContext reactContext;

        public EventDispatcher(ReactContext reactContext)
        {
            this.reactContext = reactContext ?? throw new ArgumentNullException(nameof(reactContext));
        }

        /// <summary>Dispatches the event at once to the context's <see cref="RCTEventEmitter"/>.</summary>
        public void DispatchEvent(Event @event)
        {
            if (@event == null) throw new ArgumentNullException(nameof(@event));
            @event.Dispatch(reactContext.GetJavaScriptModule<RCTEventEmitter>());
        }
    }
}
