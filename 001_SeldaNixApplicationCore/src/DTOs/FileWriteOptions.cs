using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Options for writing a file through the file system manager.
    /// </summary>
    public class FileWriteOptions
    {
        /// <summary>
        /// When set, writing to a path where a file already exists fails.
        /// </summary>
        [JsonProperty(PropertyName = "disallowOverwrite")]
        public bool DisallowOverwrite { get; set; }
    }
}
