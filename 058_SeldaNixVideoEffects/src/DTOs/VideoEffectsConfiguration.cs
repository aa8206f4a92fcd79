using System.IO;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Declares a Service Parameters class
    /// </summary>
    public sealed class VideoEffectsConfiguration
    {
        /// <summary>
        /// Gets/Sets the services Base Data Folder Path.
        /// </summary>
        public string BaseDataFolder { get; set; }
    }
}
