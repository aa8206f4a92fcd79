using System.Diagnostics.CodeAnalysis;

using Newtonsoft.Json.Linq;

namespace SeldaNix.Spaces.React.Events
{
    /// <summary>
    /// Represents a camera event.
    /// </summary>
    public class SpacesCameraEvent : SpacesBaseEvent
    {
        /// <summary>
        /// The event name.
        /// </summary>
        public const string EVENTNAME = "onCameraEnabled";

        /// <summary>
        /// Instantiates a <see cref="SpacesCameraEvent"/> instance.
        /// </summary>
        /// <param name="viewTag">The view's tag.</param>
        /// <param name="eventData">The accompanied data for the event.</param>
        public SpacesCameraEvent(int viewTag, JObject eventData)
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
                // EVENTNAME stops camera events reaching them. The payload passes through
                // unchanged.
                return EVENTNAME;
            }
        }
    }
}
