/*
 * Wraps a set of BlacklistItem entries for JSON. Callbacks run before serializing and after
 * deserializing and replace a null Blacklist with an empty set, so output always carries a set.
 * BlacklistItem overrides no equality, so the set tells items apart by reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class BlacklistCollection
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public HashSet<BlacklistItem> Blacklist { get; set; }

        [OnSerializing]
        private void OnSerializingMethod(StreamingContext context)
        {
            if (Blacklist == null)
            {
                Blacklist = new HashSet<BlacklistItem>();
            }
        }

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            if (Blacklist == null)
            {
                Blacklist = new HashSet<BlacklistItem>();
            }
        }
        /// <summary>
        /// Until a callback runs, a new instance's Blacklist stays null.
        /// </summary>
        public BlacklistCollection()
        {
        }
    }
}
