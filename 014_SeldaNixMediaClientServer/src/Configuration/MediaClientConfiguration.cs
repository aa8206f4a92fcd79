using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// Media client configuration
    /// </summary>
    public sealed class MediaClientConfiguration
    {
        #region Public Properties
        private readonly MediaClientSettings mediaClientSettings;

        /// <summary>
        /// Each read returns a deep copy, so callers cannot change the stored settings.
        /// </summary>
        public MediaClientSettings MediaClientSettings => mediaClientSettings.DeepCopy(); 
        
        /// <summary>
        /// Constructor of the media client configuration class
        /// </summary>
        /// <param name="mediaClientSettings"></param>
        public MediaClientConfiguration(MediaClientSettings mediaClientSettings)
        {
            // A null argument is replaced with default settings, so the getter never copies null.
            this.mediaClientSettings = mediaClientSettings ?? new MediaClientSettings();
        }
        #endregion
    }
}
