/*
 * Bundles the TeleHealth window's page, sharing state and window settings for JSON in camel case,
 * and copies them part by part.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.AppUI.DTOs.TeleHealth
{
    /// <summary>
    /// What the TeleHealth window opens with: its page, sharing state and window settings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ShowTeleHealthSettings
    {
        public TeleHealthState TeleHealthState { get; set; }

        public TeleHealthSharingState TeleHealthSharingState { get; set; }

        public TeleHealthWindowSettings TeleHealthWindowSettings { get; set; }

        public ShowTeleHealthSettings DeepCopy()
        {
            // A null part stays null in the copy, and each present part is copied through its own
            // DeepCopy instead of being referenced.
            return new ShowTeleHealthSettings
            {
                TeleHealthState = TeleHealthState?.DeepCopy(),
                TeleHealthSharingState = TeleHealthSharingState?.DeepCopy(),
                TeleHealthWindowSettings = TeleHealthWindowSettings?.DeepCopy()
            };
        }
    }
}
