/*
 * Carries the outcome of a save-file dialog: a success flag and the chosen file name. Both use
 * camel-case JSON names.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.ApplicationCore.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class SaveFileDialogResult
    {
        public bool Result { get; set; }
        public string FileName { get; set; }

        public SaveFileDialogResult()
        {
        }

        /// <summary>
        /// Json.NET deserializes through this constructor, binding the JSON result and fileName
        /// values to its parameters by name.
        /// </summary>
        [JsonConstructor]
        public SaveFileDialogResult(bool result, string fileName)
        {
            Result = result;
            FileName = fileName;
        }
    }
}
