using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// CoordinateConvertionParameters.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CoordinateConvertionParameters
    {
        public CoordinateConvertionParameters()
        {
        }

        public CoordinateConvertionParameters(CoordinateConvertionParameters original)
        {
            if (original == null)
            {
                return;
            }

        }

        public CoordinateConvertionParameters DeepCopy() => new CoordinateConvertionParameters(this);
    }

    /// <summary>
    /// RdcGrantSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class RdcGrantSettings
    {
        public RdcGrantSettings()
        {
        }

        public RdcGrantSettings(RdcGrantSettings original)
        {
            if (original == null)
            {
                return;
            }

        }

        public RdcGrantSettings DeepCopy() => new RdcGrantSettings(this);
    }

    /// <summary>
    /// RdcRequestSettings.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class RdcRequestSettings
    {
        public RdcRequestSettings()
        {
        }

        public RdcRequestSettings(RdcRequestSettings original)
        {
            if (original == null)
            {
                return;
            }

        }

        public RdcRequestSettings DeepCopy() => new RdcRequestSettings(this);
    }
}
