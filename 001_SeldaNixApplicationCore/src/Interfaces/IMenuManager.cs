using System;
using System.Collections.Generic;
using System.Windows;

using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Events;

namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// Defines a thin abstraction of application menus.
    /// </summary>
    public interface IMenuManager
    {
        /// <summary>
        /// Raised when a menu command is invoked.
        /// </summary>
        event EventHandler<AppCommandEventArgs> CommandEvent;

        MenuInfo MenuInfo { get; }

        /// <summary>
        /// Total number of items the manager tracks.
        /// </summary>
        int ItemCount { get; }

        /// <summary>
        /// Check this first to tell a missing key apart from a failure of other calls.
        /// </summary>
        bool HasMenuElement(MenuItemKey menuItemKey);

        /// <summary>
        /// Gets the key of menu object that contains all top level menus.
        /// </summary>
        /// <returns>A <see cref="MenuItemKey"/> object.</returns>
        MenuItemKey GetRootMenuKey();

        /// <summary>
        /// Maps a WPF element back to its key; use it for elements created by the menu manager.
        /// </summary>
        MenuItemKey GetMenuItemKey(FrameworkElement item);

        /// <summary>
        /// Gets the key of the menu item at the specified position.
        /// </summary>
        /// <param name="menuKey">The parent menu of the target menu.</param>
        /// <param name="position">The position of the menu item within its
        /// parent menu.</param>
        MenuItemKey GetMenuItemKey(MenuItemKey menuKey, int position);

        /// <summary>
        /// Gets the number of items in the specified menu.
        /// </summary>
        /// <param name="menuKey">The parent menu of the target menu.</param>
        int GetMenuItemCount(MenuItemKey menuKey);

        /// <summary>
        /// Gets the <see cref="MenuItemInfo"/> with menu item specific
        /// information.
        /// </summary>
        /// <param name="menuItemKey">Menu item key whose information is being
        /// requested.</param>
        MenuItemInfo GetMenuItemInfo(MenuItemKey menuItemKey);

        /// <summary>
        /// Load all menu items to the specified menu.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be populated.</param>
        /// <param name="itemCollection">Item collection.</param>
        /// <returns>
        /// Success (1) or failure (0).
        /// </returns>
        int LoadMenuItems(MenuItemKey targetMenuKey,
            ICollection<MenuItemTemplate> itemCollection);

        /// <summary>
        /// Appends a menu item to the target menu.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="newMenuItemKey">The menu item key of the new
        /// menu item.</param>
        /// <param name="newMenuText">The text of the new menu item.</param>
        /// <returns>Success at index (1), or failure (0).</returns>
        int AppendMenuItem(MenuItemKey targetMenuKey,
            MenuItemKey newMenuItemKey, string newMenuText);

        /// <summary>
        /// Appends the item described in the specified descriptor to the target menu.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="descriptor">The the <see cref="MenuItemDescriptor"/>.</param>
        /// <returns>Success at index (1), or failure (0).</returns>
        int AppendMenuItem(MenuItemKey targetMenuKey,
            MenuItemDescriptor descriptor);

        /// <summary>
        /// Appends a menu item to the target menu.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="newMenuItemKey">The menu item key of the new
        /// menu item.</param>
        /// <param name="newMenuText">The text of the new menu item.</param>
        /// <returns>Success at index (1), or failure (0).</returns>
        int AppendSubMenuItem(MenuItemKey targetMenuKey,
            MenuItemKey newMenuItemKey, string newMenuText);

        /// <summary>
        /// Appends a separator to the target menu.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="separatorKey">The menu item key of the new
        /// separator item.</param>
        /// <returns>Success at index (1), or failure (0).</returns>
        int AppendSeparator(MenuItemKey targetMenuKey,
            MenuItemKey separatorKey);

        /// <summary>
        /// Inserts a menu item before the target menu item.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="position">The position to insert relative to.</param>
        /// <param name="newMenuItemKey">The menu item key of the new
        /// menu item.</param>
        /// <param name="newMenuText">The text of the new
        /// menu item.</param>
        /// <returns>Success at index (1), or failure (0).</returns>
        int InsertMenuItem(MenuItemKey targetMenuKey,
            int position,
            MenuItemKey newMenuItemKey, string newMenuText);

        /// <summary>
        /// Inserts a menu item before the target menu item.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="position">The position to insert relative to.</param>
        /// <param name="descriptor">The the <see cref="MenuItemDescriptor"/>.</param>
        /// <returns>Success at index (1), or failure (0).</returns>
        int InsertMenuItem(MenuItemKey targetMenuKey,
            int position,
            MenuItemDescriptor descriptor);

        /// <summary>
        /// Inserts a menu item before the target menu item.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="relativeItemKey">The menu item displayed 
        /// before the new item.</param>
        /// <param name="newMenuItemKey">The menu item key of the new
        /// menu item.</param>
        /// <param name="newMenuText">The text of the new
        /// menu item.</param>
        /// <returns>Success (1), or failure (0).</returns>
        int InsertMenuItem(MenuItemKey targetMenuKey,
            MenuItemKey relativeItemKey,
            MenuItemKey newMenuItemKey, string newMenuText);

        /// <summary>
        /// Inserts a menu item before the target menu item.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="relativeItemKey">The menu item displayed 
        /// before the new item.</param>
        /// <param name="descriptor">The the <see cref="MenuItemDescriptor"/>.</param>
        /// <returns>Success (1), or failure (0).</returns>
        int InsertMenuItem(MenuItemKey targetMenuKey,
            MenuItemKey relativeItemKey,
            MenuItemDescriptor descriptor);

        /// <summary>
        /// Inserts a menu item before the target menu item.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="position">The position to insert relative to.</param>
        /// <param name="newMenuItemKey">The menu item key of the new
        /// menu item.</param>
        /// <param name="newMenuText">The text of the new
        /// menu item.</param>
        /// <returns>Success (1), or failure (0).</returns>
        int InsertSubMenuItem(MenuItemKey targetMenuKey,
            int position,
            MenuItemKey newMenuItemKey, string newMenuText);

        /// <summary>
        /// Inserts a menu item before the target menu item.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="relativeItemKey">The menu item displayed 
        /// before the new item.</param>
        /// <param name="newMenuItemKey">The menu item key of the new
        /// menu item.</param>
        /// <param name="newMenuText">The text of the new
        /// menu item.</param>
        /// <returns>Success (1), or failure (0).</returns>
        int InsertSubMenuItem(MenuItemKey targetMenuKey,
            MenuItemKey relativeItemKey,
            MenuItemKey newMenuItemKey, string newMenuText);

        /// <summary>
        /// Inserts a separator before the target menu item.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="position">The position to insert relative to.</param>
        /// <param name="separatorId">The new menu item to be added.</param>
        /// <returns>Success at index (1), or failure (0).</returns>
        int InsertSeparator(MenuItemKey targetMenuKey,
            int position,
            MenuItemKey separatorId);

        /// <summary>
        /// Inserts a separator before the target menu item.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu to be updated.</param>
        /// <param name="relativeItemKey">The menu item displayed 
        /// before the new item.</param>
        /// <param name="separatorId">The new menu item to be added.</param>
        /// <returns>Success at index (1), or failure (0).</returns>
        int InsertSeparator(MenuItemKey targetMenuKey,
            MenuItemKey relativeItemKey,
            MenuItemKey separatorId);

        /// <summary>
        /// Removes a menu item from the target menu item.
        /// </summary>
        /// <param name="menuItemKey">The menu item being removed.</param>
        /// <returns>Success (true), or failure (false).</returns>
        bool RemoveMenuItem(MenuItemKey menuItemKey);

        /// <summary>
        /// Removes a menu item from the target menu item at the specified position.
        /// </summary>
        /// <param name="menuKey">The parent menu of the target menu item.</param>
        /// <param name="position">The position of the menu item to remove.</param>
        /// <returns>Success (true), or failure (false).</returns>
        bool RemoveMenuItem(MenuItemKey menuKey, int position);

        /// <summary>
        /// Resets app menu to the default state on MenuManager initialization.
        /// </summary>
        void ResetMenu();

        /// <summary>
        /// Enables a target menu item.
        /// </summary>
        /// <param name="menuItemKey">The key of the menu to be updated.</param>
        /// <param name="enable">
        /// True to enable, false to disable the menu item.
        /// </param>
        /// <returns>
        /// True if operation is successful; otherwise false.
        /// </returns>
        bool EnableMenuItem(MenuItemKey menuItemKey, bool enable);

        /// <summary>
        /// Checks or unchecks a target menu item.
        /// </summary>
        /// <param name="menuItemKey">The key of the menu to be updated.</param>
        /// <param name="state">
        /// True to check, false to uncheck the menu item.
        /// </param>
        /// <returns>
        /// True if operation is successful; otherwise false.
        /// </returns>
        bool CheckMenuItem(MenuItemKey menuItemKey, bool state);

        /// <summary>
        /// Modifies a target menu item.
        /// </summary>
        /// <param name="menuItemKey">The key of the menu to be updated.</param>
        /// <param name="info">The menu item info to update.</param>
        /// <returns>True if operation is successful; otherwise false.</returns>
        bool ModifyMenuItem(MenuItemKey menuItemKey, MenuItemInfo info);
    }
}
