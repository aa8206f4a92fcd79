/*
 * Describes one blacklist entry as read from or written to JSON, with its properties mapped to the
 * keys id, blacklisted and description.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// BlacklistItem.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class BlacklistItem
    {
        /// <summary>
        /// Blacklist item
        /// </summary>
        [JsonProperty("id")]
        public string Key { get; set; } = string.Empty;

        /// <summary>
        /// False unless the JSON sets it; no explicit default is given.
        /// </summary>
        [JsonProperty("blacklisted")]
        public bool IsBlacklisted { get; set; }

        /// <summary>
        /// Blacklist description
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; } = string.Empty;
    }
}
