/*
 * Holds a JSON set of blacklist entries and makes sure the set is not null around serialization: a
 * null set becomes an empty one before writing and after reading. Duplicates are judged by
 * reference, because BlacklistItem keeps default equality, so two items with the same id can both
 * be in the set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// BlacklistCollection.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class BlacklistCollection
    {
        #region Properties

        /// <summary>
        /// Gets the set of known blacklisted items.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public HashSet<BlacklistItem> Blacklist { get; set; }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Runs before writing, so a null set is written as an empty list.
        /// </summary>
        [OnSerializing]
        [SuppressMessage(@"ReSharper", @"UnusedMember.Local")]
        private void OnSerializingMethod(StreamingContext context)
        {
            if (Blacklist == null)
            {
                Blacklist = new HashSet<BlacklistItem>();
            }
        }

        [OnDeserialized]
        [SuppressMessage(@"ReSharper", @"UnusedMember.Local")]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Populate leaves the property at its null default when the JSON omits it, so this
            // hook supplies the empty set.
            if (Blacklist == null)
            {
                Blacklist = new HashSet<BlacklistItem>();
            }
        }
        #endregion
    }
}
