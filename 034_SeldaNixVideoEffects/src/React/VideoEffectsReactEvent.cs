using System;
using ReactNative.Bridge;
using ReactNative.Modules.Core;

namespace SeldaNix.VideoEffects.React
{
    /// <summary>
    /// A React event
    /// </summary>
    internal class VideoEffectsReactEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VideoEffectsReactEvent"/> class
        /// </summary>
        /// <param name="eventType">The <see cref="VideoEffectsEventType"/></param>
        public VideoEffectsReactEvent(VideoEffectsEventType eventType)
        {
            this.eventType = eventType;
        }

        /// <summary>
        /// Gets the event name
        /// </summary>
        public string EventName => eventType.GetJavaScriptEventName();

        /// <summary>
        /// Dispatches this event with the given data
        /// </summary>
        /// <param name="context">The react context</param>
        /// <param name="data">The event data</param>
        public void Dispatch(ReactContext context, Object data)
        {
            // Emits through the device event emitter. Script listeners subscribe by EventName, so
            // both sides must use the same string.
            context.GetJavaScriptModule<RCTDeviceEventEmitter>().emit(EventName, data);
        }

        #region Private Variables

        private readonly VideoEffectsEventType eventType;

        #endregion
    }
}
