/*
 * Carries the outcome of an open-file dialog: a success flag plus the chosen files. Both use
 * camel-case JSON names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.ApplicationCore.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class OpenFileDialogResult
    {
        public bool Result { get; set; }
        public IEnumerable<FileDetails> Files { get; set; }

        public OpenFileDialogResult()
        {
        }

        /// <summary>
        /// Json.NET builds instances through this constructor. It matches the JSON result and files
        /// values to the parameters by name.
        /// </summary>
        [JsonConstructor]
        public OpenFileDialogResult(bool result, FileDetails[] files)
        {
            Result = result;
            Files = files;
        }
    }
}
