/*
 * Holds one exclude flag per image source type; ImageData.Match drops an image whose type's flag
 * is set, and all flags start false.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.VideoEffects.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ImageFilterOptions
    {
        public bool ExcludeUserImages { get; set; }

        public bool ExcludeDefaultImages { get; set; }

        public bool ExcludePerMachineDefaultImages { get; set; }

        public bool ExcludePerUserDefaultImages { get; set; }
    }
}
