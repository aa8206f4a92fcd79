/*
 * JSON shape of one connection: a call Guid, a connection Guid handled by PrefixedGuidConverter
 * with a "connguid:" argument, an endpoint string stored under the JSON name "endpoint", and a
 * pre-filled set of case-sensitive capability strings.
 */
namespace SeldaNix.AppUI.DTOs.Widget
{
    using AppUI.DTOs.Converters;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class PhysicalConnection
    {
        [JsonProperty("callGuid")]
        public Guid CallGuid { get; set; }

        [JsonProperty("connectionGuid")]
        [JsonConverter(typeof(PrefixedGuidConverter), "connguid:")]
        public Guid ConnectionGuid { get; set; }

        [JsonProperty("endpoint")]
        public string EndpointType { get; set; }

        [JsonProperty("capabilities")]
        public HashSet<string> Capabilities { get; } = new HashSet<string>();
    }
}
