using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.AppUI.DTOs.Annotation
{
    /// <summary>
    /// How the annotation window shows: its caption, taskbar button and activation.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class AnnotationWindowSettings
    {
        public string Title { get; set; }

        public bool ShowInTaskbar { get; set; }

        public bool ShowActivated { get; set; }

        public AnnotationWindowSettings DeepCopy()
        {
            return (AnnotationWindowSettings)MemberwiseClone();
        }
    }
}
