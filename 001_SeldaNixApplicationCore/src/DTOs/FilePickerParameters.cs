using System.Collections.Generic;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Settings of an open or save file dialog, as sent by script.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class FilePickerParameters
    {
        public bool AddExtension { get; set; } = true;

        public bool CheckFileExists { get; set; }

        public bool CheckPathExists { get; set; } = true;

        public IList<FileDialogCustomPlace> CustomPlaces { get; set; }

        public string DefaultExtension { get; set; } = string.Empty;

        public bool DereferenceLinks { get; set; } = true;

        public string FileName { get; set; } = string.Empty;

        public string InitialDirectory { get; set; } = string.Empty;

        public object Tag { get; set; }

        public string Title { get; set; } = string.Empty;

        public bool ValidateNames { get; set; } = true;

        public IList<FilePickerFilter> Filters { get; set; }

        public int FilterIndex { get; set; } = 1;

        public bool Multiselect { get; set; }

        public bool ReadOnlyChecked { get; set; }

        public bool ShowReadOnly { get; set; }

        public bool CreatePrompt { get; set; }

        public bool OverwritePrompt { get; set; } = true;
    }

    /// <summary>
    /// One filter of a file dialog: a title and a comma list of extensions without dots, e.g. "png,jpg".
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class FilePickerFilter
    {
        public string Title { get; set; }

        public string Extensions { get; set; }
    }
}
