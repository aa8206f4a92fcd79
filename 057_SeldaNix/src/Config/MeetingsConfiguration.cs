/*
 * Configuration section listing which auxiliary windows are supported, read from a comma-delimited
 * attribute.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.ComponentModel;
using SeldaNix.AppUI.WPF.DTOs;

namespace SeldaNix.Config
{
    /// <summary>
    /// Represents configuration settings; derived from AppDomain configuration XML;
    /// </summary>
    public class MeetingsConfiguration : ConfigurationSection
    {
        public MeetingsConfiguration()
        {
            // Until the section is loaded from configuration, the constructor seeds the list with
            // the Chat and People components.
            AuxWindowsSupported =
                new StringCollection { ReactAuxComponents.Chat, ReactAuxComponents.People };
        }

        /// <summary>
        /// The converter splits the attribute text on commas, so a value such as "a,b" yields a
        /// two-entry collection.
        /// </summary>
        [ConfigurationProperty("AuxWindowsSupported", DefaultValue = "")]
        [TypeConverter(typeof(CommaDelimitedStringCollectionConverter))]
        public StringCollection AuxWindowsSupported
        {
            get => (StringCollection) this["AuxWindowsSupported"];
            set => this["AuxWindowsSupported"] = value;
        }
    }
}
