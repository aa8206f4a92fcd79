using System.Diagnostics.CodeAnalysis;

using Newtonsoft.Json.Linq;

namespace SeldaNix.Spaces.React.Events
{
    /// <summary>
    /// Represents an event for when the show preference pane is fired
    /// </summary>
    public class SpacesPreferencesEvent : SpacesBaseEvent
    {
        /// <summary>
        /// The event name.
        /// </summary>
        public const string EVENTNAME = "onOpenPreferences";

        /// <summary>
        /// Instantiates a <see cref="SpacesPreferencesEvent"/> instance.
        /// </summary>
        /// <param name="viewTag">The view's tag.</param>
        /// <param name="eventData">The accompanied data for the event.</param>
        public SpacesPreferencesEvent(int viewTag, JObject eventData)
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
                // JS handlers match this exact string, so renaming EVENTNAME stops
                // open-preferences requests reaching them. Whatever payload the caller built is
                // sent on unchanged.
                return EVENTNAME;
            }
        }
    }
}
