using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SeldaNix.ApplicationCore.Interfaces;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// A picked file: its path, its length, and properties such as an image's dimension, keyed by property name.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class FileDetails
    {
        public FileDetails(string path, long length)
        {
            Path = path;
            Length = length;
        }

        public string Path { get; }

        public long Length { get; }

        public IDictionary<string, IFileProperty> Properties { get; } = new Dictionary<string, IFileProperty>();

        public void AddProperty(IFileProperty property)
        {
            if (property != null)
            {
                Properties[property.Name] = property;
            }
        }
    }
}
