using System.Diagnostics.CodeAnalysis;

using Newtonsoft.Json.Linq;

namespace SeldaNix.Spaces.React.Events
{
    /// <summary>
    /// Represents an event for when the WPF Spaces component has been activated.
    /// </summary>
    public class SpacesTabActivatedEvent : SpacesBaseEvent
    {
        /// <summary>
        /// The event name.
        /// </summary>
        public const string EVENTNAME = "onTabActivated";

        /// <summary>
        /// Instantiates a <see cref="SpacesTabActivatedEvent"/> instance.
        /// </summary>
        /// <param name="viewTag">The view's tag.</param>
        /// <param name="eventData">The accompanied data for the event.</param>
        public SpacesTabActivatedEvent(int viewTag, JObject eventData)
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
                // JS handlers match this exact string, so renaming EVENTNAME stops tab activation
                // events reaching them. Whatever payload the caller built is sent on unchanged.
                return EVENTNAME;
            }
        }
    }
}
