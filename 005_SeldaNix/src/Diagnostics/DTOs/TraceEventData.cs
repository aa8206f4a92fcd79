/*
 * Describes one trace event as an Id, a timestamp string and a value, serialized to JSON with
 * camel-case property names.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Diagnostics.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class TraceEventData
    {
        #region Constructor & Destructor

        public TraceEventData()
        { }

        public TraceEventData(int id)
        {
            this.Id = id;
        }

        [JsonConstructor]
        public TraceEventData(int id, string timestamp, string value)
        {
            // An Id of zero or below becomes -1, the same value the property initializer gives the
            // parameterless constructor; e.g. id 0 is stored as -1. The single-argument
            // constructor above stores its id unchanged.
            this.Id = (id > 0) ? id : -1;
            this.TimeStamp = timestamp ?? string.Empty;
            this.Value = value ?? string.Empty;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The hash is the Id itself, so a TraceEventCollection buckets events by Id. Equals is not
        /// overridden, so distinct instances with equal Ids both stay in the set.
        /// </summary>
        public override int GetHashCode() => this.Id;
        #endregion

        #region Properties

        /// <summary>
        /// Get-only, so only a constructor can set it; it defaults to -1.
        /// </summary>
        public int      Id            { get; } = -1;

        public string   TimeStamp     { get; set; } = string.Empty;
        public string   Value         { get; set; } = string.Empty;

        #endregion
    }
}
