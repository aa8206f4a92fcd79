/*
 * Name carries JsonIgnore, marking it for exclusion from JSON output.
 */
using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.Interfaces
{
    public interface IFileProperty
    {
        [JsonIgnore]
        string Name { get; }
    }
}
