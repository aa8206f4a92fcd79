using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace SeldaNix.SendReportHandler.DTOs
{
    /// <summary>
    /// Diagnostics report DTO.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DiagnosticsReportDetails
    {
        /// <summary>
        ///  Gets or sets report category.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        ///  Gets or sets report identity.
        /// </summary>
        public string Identity { get; set; }

        /// <summary>
        ///  Gets or sets report time stamp.
        /// </summary>
        public string TimeStamp { get; set; }

        /// <summary>
        ///  Gets or sets report user summary.
        /// </summary>
        public string Summary { get; set; }

        /// <summary>
        ///  Gets or sets report original logs' timespan.
        /// </summary>
        public int Days { get; set; }

        /// <summary>
        ///  Gets or sets maximum allowed send report retries number.
        /// </summary>
        public int MaxRetries { get; set; }

        /// <summary>
        ///  Gets or sets log upload host URI.
        /// </summary>
        public string LogUploadHostUri { get; set; }

        /// <summary>
        ///  Gets or sets flag that indicates whether AYS integration is enabled or not.
        /// </summary>
        public bool AysIntegration { get; set; }

        /// <summary>
        ///  Gets or sets diagnostics report user token.
        /// </summary>
        [JsonIgnore]
        public string UserToken { get; set; }
    }
}
