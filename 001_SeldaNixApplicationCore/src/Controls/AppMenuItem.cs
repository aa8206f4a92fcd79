/*
 * A WPF MenuItem that carries a fixed MenuItemKey, built either from a bare key or from a
 * MenuItemDescriptor whose header, gesture text, enabled state and checked state are copied in.
 * Both constructors reject keys whose IsEffectual check fails. An inheritable attached
 * MenuPlacement property lets an ancestor choose where submenu popups open. Its change callback
 * writes the placement into each MenuItem's templated popup, and waits for Loaded when the item is
 * not yet loaded.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.ApplicationCore.Controls
{
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class AppMenuItem : MenuItem, IAppMenuElement
    {
        /// <summary>
        /// Creates a new instance of the <see cref="AppMenuItem"/> class.
        /// </summary>
        /// <param name="key">The menu item key.</param>
        public AppMenuItem(MenuItemKey key)
        {
            // Keys that fail IsEffectual are refused up front, so a constructed item always holds
            // a usable Key.
            if (!key.IsEffectual())
            {
                throw new ArgumentException("Invalid menu item key.");
            }

            Key = key;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="AppMenuItem"/> class.
        /// </summary>
        /// <param name="descriptor">The the <see cref="MenuItemDescriptor" />.</param>
        /// <exception cref="ArgumentNullException"><paramref name="descriptor"/> is <see langword="null"/>.</exception>
        public AppMenuItem(MenuItemDescriptor descriptor)
        {
            if (descriptor == null)
            {
                throw new ArgumentNullException(nameof(descriptor), "Failed to create app menu item");
            }

            AssertDescriptorValid(descriptor);

            Key = descriptor.Key;
            LoadDetails(descriptor);
        }

        /// <summary>
        /// Defaults to Bottom. The Inherits flag passes a value set on a menu or parent item down
        /// to nested items, and each MenuItem that receives it runs the change callback.
        /// </summary>
        public static readonly DependencyProperty MenuPlacementProperty =
            DependencyProperty.RegisterAttached("MenuPlacement", typeof(PlacementMode), typeof(AppMenuItem),
                new FrameworkPropertyMetadata(PlacementMode.Bottom, FrameworkPropertyMetadataOptions.Inherits,
                    OnMenuPlacementChanged));

        public static PlacementMode GetMenuPlacement(DependencyObject obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            return (PlacementMode)obj.GetValue(MenuPlacementProperty);
        }

        public static void SetMenuPlacement(DependencyObject obj, PlacementMode value)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            obj.SetValue(MenuPlacementProperty, value);
        }

        private static void OnMenuPlacementChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (o is MenuItem menuItem)
            {
                // The popup is looked up in the applied template, so an item not yet loaded defers
                // the update to its Loaded event, which reuses the new value captured here.
                if (menuItem.IsLoaded)
                {
                    SetPopupPlacement(menuItem, (PlacementMode)e.NewValue);
                }
                else
                {
                    menuItem.Loaded += (m, v) => SetPopupPlacement(menuItem, (PlacementMode)e.NewValue);
                }
            }
        }

        private static void SetPopupPlacement(MenuItem menuItem, PlacementMode placementMode)
        {
            // https://social.msdn.microsoft.com/Forums/vstudio/en-US/ccad5ec3-23f8-44e2-a1d4-c5d1d757d026/changing-placement-of-a-sub-menu-popup-in-a-wpf-menu-css-popupmenu-popupods-defaulttopeverticaledgealign?forum=wpf
            if (menuItem.Template.FindName("PART_Popup", menuItem) is Popup popup)
            {
                popup.Placement = placementMode;
            }
        }

        private static void AssertDescriptorValid(MenuItemDescriptor descriptor)
        {
            // Besides repeating the constructor's null test on the descriptor, this checks the key
            // for null before IsEffectual is called on it.
            if (descriptor == null || descriptor.Key == null || !descriptor.Key.IsEffectual())
            {
                throw new ArgumentException("Invalid menu item key.");
            }
        }

        private void LoadDetails(MenuItemDescriptor descriptor)
        {
            if (descriptor == null)
            {
                return;
            }

            // Null texts become empty strings; IsEnabled and IsChecked are copied as given.
            Header = descriptor.HeaderText ?? string.Empty;
            InputGestureText = descriptor.InputGestureText ?? string.Empty;
            IsEnabled = descriptor.IsEnabled;
            IsChecked = descriptor.IsChecked;
        }

        /// <summary>
        /// Gets the menu item key.
        /// </summary>
        public MenuItemKey Key { get; }
    }
}
