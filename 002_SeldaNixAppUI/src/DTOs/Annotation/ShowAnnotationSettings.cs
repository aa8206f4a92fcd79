/*
 * Holds the page and window settings an annotation window opens with. DeepCopy copies each nested
 * object through its own DeepCopy and leaves null members null.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.AppUI.DTOs.Annotation
{
    /// <summary>
    /// What the annotation window opens with: its page and its window settings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ShowAnnotationSettings
    {
        public AnnotationState AnnotationState { get; set; }

        public AnnotationWindowSettings AnnotationWindowSettings { get; set; }

        public ShowAnnotationSettings DeepCopy()
        {
            return new ShowAnnotationSettings
            {
                AnnotationState = AnnotationState?.DeepCopy(),
                AnnotationWindowSettings = AnnotationWindowSettings?.DeepCopy()
            };
        }
    }
}
