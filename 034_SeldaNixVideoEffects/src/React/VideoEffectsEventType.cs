namespace SeldaNix.VideoEffects.React
{
    /// <summary>
    /// Specifies the video effects event type
    /// </summary>
    public enum VideoEffectsEventType
    {
        /// <summary>
        /// Specifies that the <see cref="VideoEffectsEventType"/> is triggered when an image was added successfully to the list
        /// </summary>
        ImageAdded,

        /// <summary>
        /// Specifies that the <see cref="VideoEffectsEventType"/> is triggered when an image was removed successfully from the list
        /// </summary>
        ImageRemoved,
    }

    /// <summary>
    /// Extension methods for <see cref="VideoEffectsEventType"/> enums
    /// </summary>
    internal static class VideoEffectsEventTypeExtensions
    {
        /// <summary>
        /// Gets the JavaScript event name
        /// </summary>
        /// <param name="eventType">The event type</param>
        /// <returns>The event name</returns>
        public static string GetJavaScriptEventName(this VideoEffectsEventType eventType)
        {
            // These strings are the names script listeners subscribe to, so renaming one silently
            // breaks its listener.
            switch (eventType)
            {
                case VideoEffectsEventType.ImageAdded:
                    return "videoEffectsImageAdded";
                case VideoEffectsEventType.ImageRemoved:
                    return "videoEffectsImageRemoved";
                default:
                    // Reached only for values outside the declared members, such as an integer
                    // cast to the enum.
                    return "videoEffectsUnknown";
            }
        }
    }
}
