using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.AppUI.DTOs.Annotation
{
    /// <summary>
    /// What the annotation window annotates: the address of its page (an empty one shows a blank
    /// page).
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AnnotationState
    {
        public AnnotationState(string location)
        {
            Location = location;
        }

        /// <summary>
        /// The address (URL or local path) of the annotated page.
        /// </summary>
        public string Location { get; set; }

        public AnnotationState DeepCopy()
        {
            return new AnnotationState(Location);
        }
    }
}
