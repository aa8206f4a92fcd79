using System.Diagnostics.CodeAnalysis;

using Newtonsoft.Json.Linq;

using ReactNative.UIManager.Events;

namespace SeldaNix.Spaces.React.Events
{
    /// <summary>
    /// Base class for all Spaces events.
    /// </summary>
    public abstract class SpacesBaseEvent : Event
    {
        /// <summary>
        /// Instantiates a <see cref="SpacesBaseEvent"/> instance.
        /// </summary>
        /// <param name="viewTag">The tag for the SpacesView.</param>
        /// <param name="eventData">The event payload.</param>
        public SpacesBaseEvent(int viewTag, JObject eventData)
            : base(viewTag)
        {
            // Stored as given, not copied; a null payload is not rejected.
            EventPayload = eventData;
        }

        /// <summary>
        /// The event payload.
        /// </summary>
        protected JObject EventPayload { get; set; }

        /// <summary>
        /// Dispatches the event.
        /// </summary>
        /// <param name="eventEmitter">The event emitter.</param>
        public override void Dispatch(RCTEventEmitter eventEmitter)
        {
            // With no emitter the event is dropped silently rather than throwing. Subclasses only
            // supply EventName, which JS matches to its handler.
            if (eventEmitter != null)
                eventEmitter.receiveEvent(ViewTag, EventName, EventPayload);
        }
    }
}
