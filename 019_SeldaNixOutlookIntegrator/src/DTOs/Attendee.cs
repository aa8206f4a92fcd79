/*
 * Plain serializable record of one meeting attendee, mapped to the camel-case JSON keys
 * displayName, email and type.
 */
using Newtonsoft.Json;
using System;

namespace SeldaNix.OutlookIntegrator.DTOs {
    [Serializable]
    public sealed class Attendee {

        [JsonProperty("displayName")]
        public String DisplayName { set; get; }

        [JsonProperty("email")]
        public String Email { set; get; }

        [JsonProperty("type")]
        public String Type { set; get; }
    }
}
