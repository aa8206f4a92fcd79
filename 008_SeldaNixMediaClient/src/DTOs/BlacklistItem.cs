/*
 * Describes one blacklist entry under the explicit JSON names id, description and blacklisted;
 * both strings start empty and IsBlacklisted starts false.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class BlacklistItem
    {
        [JsonProperty("id")]
        public string Key { get; set; } = string.Empty;

        [JsonProperty("description")]
        public string Description { get; set; } = string.Empty;

        [JsonProperty("blacklisted")]
        public bool IsBlacklisted { get; set; }

        public BlacklistItem()
        {
        }
    }
}
