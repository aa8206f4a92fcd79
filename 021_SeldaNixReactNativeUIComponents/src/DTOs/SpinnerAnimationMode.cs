namespace SeldaNix.ReactNative.UIComponents.DTOs
{
    /// <summary>
    /// Represents the spinner animation mode.
    /// </summary>
    public enum SpinnerAnimationMode
    {
        /// <summary>
        /// Normal (does not fill the track)
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Fills the track in and out to both sides during the animation
        /// </summary>
        Whipping = 1,
    }
}
