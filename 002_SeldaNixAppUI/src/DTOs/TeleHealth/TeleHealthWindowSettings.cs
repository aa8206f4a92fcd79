using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.AppUI.DTOs.TeleHealth
{
    /// <summary>
    /// How the TeleHealth window shows: its caption, taskbar button and activation.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class TeleHealthWindowSettings
    {
        public string Title { get; set; }

        public bool ShowInTaskbar { get; set; }

        public bool ShowActivated { get; set; }

        public TeleHealthWindowSettings DeepCopy()
        {
            return (TeleHealthWindowSettings)MemberwiseClone();
        }
    }
}
