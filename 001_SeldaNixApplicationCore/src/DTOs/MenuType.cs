using System.ComponentModel;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Defines types of menus.
    /// </summary>
    [DefaultValue(Null)]
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum MenuType
    {
        /// <summary>
        /// Null value
        /// </summary>
        Null,

        /// <summary>
        /// Application menu located below the main window title bar.
        /// </summary>
        WindowMenu,

        /// <summary>
        /// A menu that displays when you right-click an object.
        /// </summary>
        ContextMenu,

        /// <summary>
        /// Dropdown menu.
        /// </summary>
        SubMenu,
    }
}
