using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.AppUI.DTOs.Annotation
{
    /// <summary>
    /// The annotation window as it stands: the page it shows and its window settings, as last
    /// opened or updated.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AnnotationWindowState
    {
        public AnnotationState AnnotationState { get; set; }

        public AnnotationWindowSettings AnnotationWindowSettings { get; set; }

        public AnnotationWindowState DeepCopy()
        {
            return new AnnotationWindowState
            {
                AnnotationState = AnnotationState?.DeepCopy(),
                AnnotationWindowSettings = AnnotationWindowSettings?.DeepCopy()
            };
        }
    }
}
