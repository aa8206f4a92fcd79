/*
 * Carries the telemetry id, which Json.NET serializes as telemetryId through the camel-case naming
 * strategy.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace SeldaNix.Telemetry.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class TelemetryDetails
    {
        public string TelemetryId { get; set; }
    }
}
