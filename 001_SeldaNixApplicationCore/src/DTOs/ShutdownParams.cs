/*
 * Carries the process exit code to use, serialized as exitCode.
 */
using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs
{
    public class ShutdownParams
    {
        [JsonProperty("exitCode")]
        public int ExitCode { get; set; }

    }
}
