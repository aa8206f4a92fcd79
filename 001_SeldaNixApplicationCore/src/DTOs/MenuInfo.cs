using System;
using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Menu definition sent to the interface as JSON. Key and menu type are fixed at construction
    /// and are always validated there, so every instance carries a valid key and a known menu type.
    /// </summary>
    public class MenuInfo
    {
        #region Properties

        /// <summary>
        /// Gets the details of the menu to be created.
        /// </summary>
        [JsonProperty(PropertyName = "menuKey")]
        public MenuKey Key { get; }

        /// <summary>
        /// Gets or sets an item that indicates the string resource of the name for this menu.
        /// </summary>
        [JsonProperty(PropertyName = "menuName")]
        public string Name { get; set; }

        /// <summary>
        /// Gets the menu type.
        /// </summary>
        [JsonProperty(PropertyName = "menuType")]
        public MenuType MenuType { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuInfo" /> class.
        /// </summary>
        /// <param name="key">Information about the menu.</param>
        /// <param name="menuType">The type of menu</param>
        /// <exception cref="System.ArgumentException">Item is not valid.</exception>
        /// <exception cref="System.ArgumentException">Menu type is invalid.</exception>
        public MenuInfo(MenuKey key, MenuType menuType)
        {
            // Rejects a key whose IsValid check fails before anything is stored.
            if (!key.IsValid())
            {
                throw new ArgumentException("Invalid key specified");
            }

            // MenuType.Null is refused so serialized menus never carry an unresolved type.
            if (menuType == MenuType.Null)
            {
                throw new ArgumentException("Invalid menu type specified");
            }
            Key = key;
            MenuType = menuType;
        }

        #endregion

        /// <summary>
        /// Performs a Deep Copy
        /// </summary>
        /// <returns></returns>
        public MenuInfo DeepCopy()
        {
            // Goes back through the constructor, so the copy is validated the same way; a null
            // Name becomes an empty string in the copy.
            return new MenuInfo(Key, MenuType)
            {
                Name = Name is null ? string.Empty : string.Copy(Name)
            };
        }
    }
}
