namespace SeldaNix.VideoEffects.React
{
    /// <summary>
    /// VideoEffectsEventTypeExtensions is a class that defines various VideoEffectsEventType extensions
    /// </summary>
    internal static class VideoEffectsEventTypeExtensions
    {
        #region VideoEffectsEventTypeExtensions Implementation

        /// <summary>
        /// Gets the Javascript event name for a VideoEffectsEventType
        /// </summary>
        /// <param name="eventType">The VideoEffectsEventType</param>
        /// <returns>The Javascript event name</returns>
        public static string GetJavaScriptEventName(this VideoEffectsEventType eventType)
        {
            // These strings are the names JS listeners subscribe to, so renaming one breaks
            // existing subscribers. Any other event type maps to "videoEffectsUnknown" rather than
            // throwing.
            switch (eventType)
            {
                case VideoEffectsEventType.ImageAdded:
                    return "videoEffectsImageAdded";

                case VideoEffectsEventType.ImageRemoved:
                    return "videoEffectsImageRemoved";

                default:
                    return "videoEffectsUnknown";
            }
        }

        #endregion
    }
}
