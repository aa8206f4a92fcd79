using System.ComponentModel;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// The type of element such as separator, menu header, or menu item.
    /// </summary>
    [DefaultValue(Null)]
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MenuItemElementType
    {
        Null,
        Separator,
        TopLevelHeader,
        TopLevelItem,
        SubmenuHeader,
        SubmenuItem,
    }
}
