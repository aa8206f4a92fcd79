using SeldaNix.VideoEffects.DTOs;
using Newtonsoft.Json;
using System;

namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines the parameters for images to be processed.
    /// </summary>
    [System.Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class AddAdminImageResults
    {
        /// <summary>
        /// Image Id specified in the image detail ParameterDefs
        /// </summary>
        public string ImageId { get; set; } = string.Empty;

        /// <summary>
        /// Status : true if it's able to save, false if the image is invalid
        /// </summary>
        public bool ImageAddOrDeleteStatus { get; set; }
    }
}
