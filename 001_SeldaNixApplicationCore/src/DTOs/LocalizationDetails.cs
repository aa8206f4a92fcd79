using System.Globalization;
using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// The locale and language the application is set to; either may be null for the system's.
    /// </summary>
    public sealed class LocalizationDetails
    {
        [JsonProperty(PropertyName = "locale")]
        public CultureInfo Locale { get; set; }

        [JsonProperty(PropertyName = "language")]
        public CultureInfo Language { get; set; }

        public LocalizationDetails DeepCopy()
        {
            return new LocalizationDetails
            {
                Locale = (CultureInfo)Locale?.Clone(),
                Language = (CultureInfo)Language?.Clone()
            };
        }
    }
}
