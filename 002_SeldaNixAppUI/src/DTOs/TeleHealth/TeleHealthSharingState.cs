/*
 * Holds whether the TeleHealth window may be shared, together with the current content share state
 * and settings, serialized to JSON in camel case.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.AppUI.DTOs.TeleHealth
{
    /// <summary>
    /// Whether the TeleHealth window may be shared, and the content share in progress.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class TeleHealthSharingState
    {
        public bool IsSharingAllowed { get; set; }

        public ContentShareState ContentShareState { get; set; }

        public ContentShareSettings ContentShareSettings { get; set; }

        public TeleHealthSharingState DeepCopy()
        {
            // ContentShareState is assigned directly. ContentShareSettings gets a new instance
            // from its copy constructor, or stays null when it is null.
            return new TeleHealthSharingState
            {
                IsSharingAllowed = IsSharingAllowed,
                ContentShareState = ContentShareState,
                ContentShareSettings = ContentShareSettings == null ? null : new ContentShareSettings(ContentShareSettings)
            };
        }
    }
}
