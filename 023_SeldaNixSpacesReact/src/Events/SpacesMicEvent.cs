using System.Diagnostics.CodeAnalysis;

using Newtonsoft.Json.Linq;

namespace SeldaNix.Spaces.React.Events
{
    /// <summary>
    /// Represents a mic event.
    /// </summary>
    public class SpacesMicEvent : SpacesBaseEvent
    {
        /// <summary>
        /// The event name.
        /// </summary>
        public const string EVENTNAME = "onMicrophoneEnabled";

        /// <summary>
        /// Instantiates a <see cref="SpacesMicEvent"/> instance.
        /// </summary>
        /// <param name="viewTag">The view's tag.</param>
        /// <param name="eventData">The accompanied data for the event.</param>
        public SpacesMicEvent(int viewTag, JObject eventData)
            : base(viewTag, eventData)
        {
        }

        /// <summary>
        /// The event name
        /// </summary>
        public override string EventName
        {
            get
            {
                // JS handlers listen for this exact string through receiveEvent, so renaming
                // EVENTNAME stops microphone events reaching them. The payload passes through
                // unchanged.
                return EVENTNAME;
            }
        }
    }
}
