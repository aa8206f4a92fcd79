namespace SeldaNix.MediaClient.Configuration
{
    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// Configuration for video window service.
    /// </summary>
    public sealed class VideoWindowServiceConfiguration : IVideoWindowServiceConfiguration
    {
        /// <summary>
        /// Video window service configuration constructor.
        /// </summary>
        /// <param name="parentWindow">Parent window for the video window service</param>
        public VideoWindowServiceConfiguration(HWNDWrapper parentWindow)
        {
            // The handle is stored as given, with no validation.
            ParentWindow = parentWindow;
        }

        /// <summary>
        /// Handle of the service's parent window.
        /// </summary>
        public HWNDWrapper ParentWindow { get; }
    }
}
