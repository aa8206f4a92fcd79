/*
 * Carries a picked image's pixel width and height as a file property, serialized in camel case,
 * under the fixed name that FileDetails.AddProperty uses as its dictionary key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SeldaNix.ApplicationCore.Interfaces;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// The pixel size of a picked image file.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ImageDimension : IFileProperty
    {
        public ImageDimension(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public string Name => "imageDimension";

        public int Width { get; }

        public int Height { get; }
    }
}
