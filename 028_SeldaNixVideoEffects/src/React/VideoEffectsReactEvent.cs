using ReactNative.Bridge;
using ReactNative.Modules.Core;

namespace SeldaNix.VideoEffects.React
{
    /// <summary>
    /// VideoEffectsReactEvent is a class that dispatches a video effects event to JavaScript
    /// </summary>
    internal class VideoEffectsReactEvent
    {
        #region Variables

        /// <summary>
        /// Fixed at construction, so EventName never changes. Dispatch emits that name with the
        /// data through RCTDeviceEventEmitter, where JS receives it as a device event.
        /// </summary>
        private readonly VideoEffectsEventType eventType;

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the VideoEffectsReactEvent class
        /// </summary>
        /// <param name="eventType">The event type</param>
        public VideoEffectsReactEvent(VideoEffectsEventType eventType)
        {
            // Initialize
            this.eventType = eventType;
        }

        #endregion

        #region VideoEffectsReactEvent Implementation

        /// <summary>
        /// Gets the event name
        /// </summary>
        public string EventName { get { return eventType.GetJavaScriptEventName(); } }

        /// <summary>
        /// dispatches the event
        /// </summary>
        /// <param name="context">The react context</param>
        /// <param name="data">the event data</param>
        public void Dispatch(ReactContext context, object data)
        {
            // Dispatch the event
            context.GetJavaScriptModule<RCTDeviceEventEmitter>().emit(EventName, data);
        }

        #endregion
    }
}
