namespace SeldaNix.Telemetry.DTOs
{
  using System;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Serialization;

  /// <summary>
  /// DTO to hold telemetry data
  /// </summary>
  [Serializable]
  [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
  public sealed class TelemetryDetails
  {
    /// <summary>
    /// Unique id associated with telemetry data
    /// </summary>
    public string TelemetryId { get; set; }
  }
}
