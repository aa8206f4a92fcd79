/*
 * Holds the file name and append flag that TraceEventLoggerManager.CreateLogFile uses when it
 * opens its StreamWriter, with camel-case JSON names.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Diagnostics.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class TraceEventLogSettings
    {
        #region Constructor & Destructor

        public TraceEventLogSettings()
        { }

        public TraceEventLogSettings(bool shouldAppend)
        {
            this.ShouldAppend = shouldAppend;
        }

        [JsonConstructor]
        public TraceEventLogSettings(bool shouldAppend, string fileName)
        {
            this.ShouldAppend = shouldAppend;
            // Null becomes empty. CreateLogFile treats an empty, whitespace or null name (the
            // parameterless constructor leaves it null) as absent and falls back to the
            // configuration's generated file name.
            this.FileName = fileName ?? string.Empty;
        }

        #endregion

        #region Properties

        public string FileName       { get; set; }
        /// <summary>
        /// True adds new lines to an existing file; false makes the writer overwrite the file when
        /// it is opened.
        /// </summary>
        public bool   ShouldAppend   { get; set; } = true;

        #endregion
    }
}
