namespace SeldaNix.MediaClient.Configuration
{
    using DTOs;

    /// <summary>
    /// Configuration of the MediaClientService.
    /// </summary>
    public sealed class MediaClientServiceConfiguration : IMediaClientServiceConfiguration
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SeldaNix.MediaClient.Configuration.MediaClientServiceConfiguration" /> class.
        /// </summary>
        /// <param name="mediaClientSettings">The media client settings.</param>
        public MediaClientServiceConfiguration(MediaClientSettings mediaClientSettings)
        {
            // A null settings argument is replaced by a default MediaClientSettings, so
            // MediaClientSettings is never null.
            this.MediaClientSettings = mediaClientSettings ?? new MediaClientSettings();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the media client settings.
        /// </summary>
        public MediaClientSettings MediaClientSettings { get; }

        #endregion
    }
}
