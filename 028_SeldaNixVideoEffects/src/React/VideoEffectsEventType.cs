namespace SeldaNix.VideoEffects.React
{
    /// <summary>
    /// Enum for video effect module events to be processed by the react module.
    /// </summary>
    public enum VideoEffectsEventType
    {
        /// <summary>
        /// Values follow declaration order, so reordering changes any stored or transmitted number.
        /// </summary>
        ImageAdded,
        ImageRemoved
    }
}
