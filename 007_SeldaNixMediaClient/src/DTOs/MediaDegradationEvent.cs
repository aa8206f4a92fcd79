/*
 * Carries a set of degradation names for JSON transfer. Before serializing, a null set is replaced
 * with an empty one so that it is written as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class MediaDegradationEvent
    {

        #region Properties

        public HashSet<string> Degradations { get; set; }

        #endregion

        #region Public Methods

        [OnSerializing]
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void OnSerializingMethod(StreamingContext context)
        {
            // Only this hook fills the set, so a deserialized event whose JSON omits it keeps
            // null.
            if (Degradations == null)
            {
                Degradations = new HashSet<string>();
            }
        }

        #endregion      
    }
}
