using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Template for one menu element, linked to its parent by ParentMenuKey.
    /// </summary>
    public class MenuItemTemplate
    {

        /// <summary>
        /// Gets or sets the menu item type that has to be created in cef app.
        /// </summary>
        [JsonProperty(PropertyName = "menuItemElementType")]
        [JsonConverter(typeof(StringEnumConverter), true)]
        public MenuItemElementType Type { get; set; }

        /// <summary>
        /// Gets or sets an item that indicates the key of this menu item.
        /// menu key is used as the name of the element in cef app side. so, 
        /// while registering the menu item details, the source should act as the menu key.
        /// </summary>
        [JsonProperty(PropertyName = "menuKey")]
        public MenuItemKey Key { get; set; }

        /// <summary>
        /// Gets or sets an item that indicates the parent menu key
        /// </summary>
        [JsonProperty(PropertyName ="parentMenuKey")]
        public MenuItemKey ParentMenuKey { get; set; }

        /// <summary>
        /// Gets or sets an item that indicates the details of the menu item to be created.
        /// </summary>
        [JsonProperty(PropertyName = "menuItemDetails")]
        public MenuItemDescriptor Details { get; set; }

        public MenuItemTemplate DeepCopy()
        {
            // Key and ParentMenuKey are copied as they are; only Details gets its own copy.
            var data = (MenuItemTemplate)MemberwiseClone();
            data.Type = Type;
            data.Key = Key;
            data.ParentMenuKey = ParentMenuKey;
            // A null Details stays null in the copy.
            data.Details = Details?.DeepCopy();
            return data;
        }

        /// <summary>
        /// Newtonsoft.Json calls this by naming convention: headers and separators go out without
        /// menuItemDetails.
        /// </summary>
        public bool ShouldSerializeDetails()
        {
            return Type != MenuItemElementType.TopLevelHeader &&
                Type != MenuItemElementType.SubmenuHeader &&
                Type != MenuItemElementType.Separator;
        }

    }
}
