using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Server.DTOs
{
    /// <summary>
    /// Data transfer object definition used by <c>EventArgs</c> messages for
    /// Application Shutdown events.
    /// </summary>
    public class ShutdownParams
    {
        /// <summary>
        /// Exit code for the shut down event
        /// </summary>
        [JsonProperty("exitCode")]
        public int ExitCode { get; set; }
    }
}
