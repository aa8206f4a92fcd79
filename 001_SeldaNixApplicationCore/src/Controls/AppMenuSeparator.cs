using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.ApplicationCore.Controls
{
    /// <summary>
    /// Menu separator that carries a MenuItemKey so it can be found and removed like any other menu
    /// element.
    /// </summary>
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class AppMenuSeparator : Separator, IAppMenuElement
    {
        /// <summary>
        /// Creates a new instance of the <see cref="AppMenuSeparator"/> class.
        /// </summary>
        /// <param name="key">The menu item key.</param>
        public AppMenuSeparator(MenuItemKey key)
        {
            // Keys that are not effectual are rejected, so every separator holds a usable key.
            if (!key.IsEffectual())
            {
                throw new ArgumentException("Invalid menu item key.");
            }

            Key = key;
        }

        /// <summary>
        /// Gets the menu item key.
        /// </summary>
        public MenuItemKey Key { get; }
    }
}
