/*
 * Wraps a WPF menu (a window Menu, a ContextMenu or a single MenuItem) so that callers can add,
 * insert, find, enable, check and remove its entries by MenuItemKey rather than by control
 * reference. Each public call checks its keys first, then does its work through
 * ExecuteOnDispatcher, so the tree is only touched on the menu's UI thread while the caller waits
 * for the result. Changes that create items also take a shared lock and reject keys that are
 * already in the tree, which keeps keys unique. Elements are found by walking the logical tree
 * under RootMenu and comparing each element's key. When a created item is clicked, its command
 * reaches OnExecuteMenuCommand, which raises CommandEvent with a copy of the item's AppCommand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using SeldaNix.ApplicationCore.Controls;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Events;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Windows.Common.Utilities;
using Prism.Commands;

namespace SeldaNix.ApplicationCore.Managers
{
    /// <summary>
    /// Gives each element a key: AppMenuItem and AppMenuSeparator carry their own, any other
    /// element gets one from its hash code, and the root itself is MenuItemKey.Null. Most calls
    /// return -1 or false when a key is rejected or the target cannot be found.
    /// </summary>
    public class MenuManager : IMenuManager
    {
        #region Constructors

        /// <summary>
        /// Passes an empty name, so CreateMenuInfo falls back to a name made from the menu's hash
        /// code.
        /// </summary>
        public MenuManager(MenuBase menu)
            : this(menu, string.Empty)
        {
        }

        /// <summary>
        /// The null check matters because every later call reaches the UI thread through
        /// RootMenu.Dispatcher, and GetDispatcher throws when RootMenu is null.
        /// </summary>
        public MenuManager(MenuBase menu, string menuName)
        {
            if (menu == null)
            {
                throw new ArgumentNullException(nameof(menu), "Failed to create the menu manager");
            }

            RootMenu = menu;
            // MenuInfo gets a value only for a Menu or a ContextMenu. For any other MenuBase,
            // CreateMenuInfo returns null.
            MenuInfo = CreateMenuInfo(menu, menuName);
        }

        /// <summary>
        /// Lets a single MenuItem act as the root, so Null-keyed calls then work on that item's
        /// children. MenuInfo is built with the fixed name "subMenu" and the SubMenu type.
        /// </summary>
        public MenuManager(MenuItem subMenu)
        {
            if (subMenu == null)
            {
                throw new ArgumentNullException(nameof(subMenu), "Failed to create the menu manager");
            }

            RootMenu = subMenu;
            MenuInfo = CreateMenuInfo(subMenu, "subMenu");
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Handlers are added and removed under objectLocker, the same lock the insert methods
        /// hold, so a subscription is never changed halfway through one of those updates.
        /// </summary>
        public event EventHandler<AppCommandEventArgs> CommandEvent
        {
            add
            {
                lock (objectLocker)
                {
                    _Command += value;
                }
            }

            remove
            {
                lock (objectLocker)
                {
                    _Command -= value;
                }
            }
        }

        public MenuInfo MenuInfo { get; }

        /// <summary>
        /// Reads the root's item count directly, without going through the dispatcher, so it counts
        /// only the first level and is meant to be read on the UI thread.
        /// </summary>
        public int ItemCount => RootMenu.Items.Count;

        #endregion

        #region Protected Properties

        /// <summary>
        /// Read again on every call. It throws InvalidOperationException if RootMenu is null,
        /// although the constructors already prevent that.
        /// </summary>
        protected Dispatcher Dispatcher => GetDispatcher();

        protected ItemsControl RootMenu { get; }

        /// <summary>
        /// Written into AppCommand.Source for each item created here, unless the descriptor's
        /// command already has a source. A subclass can override it to name a different origin.
        /// </summary>
        protected virtual string CommandSourceDescriptor => "Menu";

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Invalid keys are rejected first. Null means the root, which always exists. Any other key
        /// costs a full walk of the logical tree. The insert methods call this while holding the
        /// lock to keep out duplicate keys.
        /// </summary>
        public bool HasMenuElement(MenuItemKey menuItemKey)
        {
            if (!menuItemKey.IsValid())
            {
                return false;
            }

            if (menuItemKey == MenuItemKey.Null)
            {
                return true;
            }

            return GetMenuItemElement(menuItemKey) != null;
        }

        public MenuItemKey GetRootMenuKey()
        {
            return MenuItemKey.Null;
        }

        public MenuItemKey GetMenuItemKey(FrameworkElement item)
        {
            if (item == null)
            {
                return MenuItemKey.Invalid;
            }

            var menuItemKey = MenuItemKey.Invalid;

            // Runs on the UI thread because reading Key, a dependency-style property, from a WPF
            // element on another thread is not allowed.
            ExecuteOnDispatcher(() =>
            {
                if (item is AppMenuItem || item is AppMenuSeparator)
                {
                    var menuElement = (IAppMenuElement) item;
                    menuItemKey = menuElement.Key;
                }
                else
                {
                    // Elements that are not App types, such as items declared in XAML, get a key
                    // made from their hash code. GetMenuItemElement compares against the same
                    // value, so such items can still be found, but only within one run.
                    menuItemKey = new MenuItemKey(item.GetHashCode());
                }
            });

            return menuItemKey;
        }

        /// <summary>
        /// Gets the <see cref="MenuItemKey"/> for the menu element at the position.
        /// </summary>
        /// <param name="menuKey">The key of the menu element that contains the desired element.</param>
        /// <param name="position">The position of the element in the collection.</param>
        /// <returns>The menu item key for the matching element or <see cref="MenuItemKey.Invalid"/> if not found.</returns>
        public MenuItemKey GetMenuItemKey(MenuItemKey menuKey, int position)
        {
            if (!menuKey.IsValid())
            {
                return MenuItemKey.Invalid;
            }

            var menuItemKey = MenuItemKey.Invalid;

            ExecuteOnDispatcher(() =>
            {
                // Null gives a slot in the root's own items. Any other key has to resolve to a
                // MenuItem. Out-of-range positions give null, which leaves the result Invalid.
                var item = GetMenuItemElement(menuKey, position);

                if (item != null)
                {
                    menuItemKey = GetMenuItemKey(item);
                }
            });

            return menuItemKey;
        }

        /// <summary>
        /// Returns -1 when the key is invalid or names something that cannot hold items, such as a
        /// separator, so -1 is distinct from an empty menu's 0.
        /// </summary>
        public int GetMenuItemCount(MenuItemKey menuKey)
        {
            if (!menuKey.IsValid())
            {
                return -1;
            }

            var count = -1;

            ExecuteOnDispatcher(() =>
            {
                var itemCollection = GetMenuItemElement(menuKey) as ItemsControl;

                if (itemCollection != null)
                {
                    count = itemCollection.Items.Count;
                }
            });

            return count;
        }

        public MenuItemInfo GetMenuItemInfo(MenuItemKey menuItemKey)
        {
            return null;
        }

        public int LoadMenuItems(MenuItemKey targetMenuKey, ICollection<MenuItemTemplate> itemCollection)
        {
            return -1;
        }

        /// <summary>
        /// Builds a descriptor with no AppCommand attached. MakeCommand later fills its key from
        /// the item key, its label from the text, its parameter with an empty string and its source
        /// with CommandSourceDescriptor.
        /// </summary>
        public int AppendMenuItem(MenuItemKey targetMenuKey, MenuItemKey newMenuItemKey, string newMenuText)
        {
            if (!targetMenuKey.IsValid() || !newMenuItemKey.IsEffectual())
            {
                return -1;
            }

            var descriptor =
                new MenuItemDescriptor
                {
                    Key = newMenuItemKey,
                    HeaderText = newMenuText
                };

            return AppendMenuItem(targetMenuKey, descriptor);
        }

        /// <summary>
        ///     Adds the specified menu item to the end of a given menu.
        /// </summary>
        /// <param name="targetMenuKey">The key of the menu element that contains the specified menu item.</param>
        /// <param name="descriptor">The information used to create the menu item.</param>
        /// <returns>The position where the menu item was inserted or -1 if the menu item was not added.</returns>
        public int AppendMenuItem(MenuItemKey targetMenuKey, MenuItemDescriptor descriptor)
        {
            // The descriptor's key has to pass IsEffectual, while the target only has to be valid,
            // so the root (Null) can be a target.
            if (!targetMenuKey.IsValid() || descriptor == null || !descriptor.Key.IsEffectual())
            {
                return -1;
            }

            var newItemPos = -1;

            ExecuteOnDispatcher(() =>
            {
                // The duplicate check and the append run under one lock on the UI thread. Without
                // the lock, two callers could both find the key missing and both add it.
                lock (objectLocker)
                {
                    if (!HasMenuElement(descriptor.Key))
                    {
                        // The return value is the index that IList.Add reported. It stays -1 when
                        // the key already exists or the target is missing or cannot hold items.
                        newItemPos = AppendMenuItemInternal(targetMenuKey, descriptor);
                    }
                }
            });

            return newItemPos;
        }

        /// <summary>
        /// Only the new key is checked here. The target is checked by the descriptor overload it
        /// calls. IsSubMenuHeader makes CreateMenuItem leave out the command, so the header only
        /// opens its children.
        /// </summary>
        public int AppendSubMenuItem(MenuItemKey targetMenuKey, MenuItemKey newMenuItemKey, string newMenuText)
        {
            if (!newMenuItemKey.IsEffectual())
            {
                return -1;
            }

            var subMenuHeader =
                new MenuItemDescriptor
                {
                    Key = newMenuItemKey,
                    HeaderText = newMenuText,
                    IsSubMenuHeader = true
                };

            return AppendMenuItem(targetMenuKey, subMenuHeader);
        }

        public int AppendSeparator(MenuItemKey targetMenuKey, MenuItemKey separatorKey)
        {
            if (!targetMenuKey.IsValid() || !separatorKey.IsEffectual())
            {
                return -1;
            }

            var newItemPos = -1;

            // Follows the same lock-and-check pattern as AppendMenuItem, so separators share one
            // key space with items. A separator cannot reuse an item's key.
            ExecuteOnDispatcher(() =>
            {
                lock (objectLocker)
                {
                    if (!HasMenuElement(separatorKey))
                    {
                        newItemPos = AppendSeparatorInternal(targetMenuKey, separatorKey);
                    }
                }
            });

            return newItemPos;
        }

        /// <summary>
        /// No checks are made here. The descriptor overload rejects bad keys.
        /// </summary>
        public int InsertMenuItem(MenuItemKey targetMenuKey, int position, MenuItemKey newMenuItemKey, string newMenuText)
        {
            var descriptor =
                new MenuItemDescriptor
                {
                    Key = newMenuItemKey,
                    HeaderText = newMenuText
                };

            return InsertMenuItem(targetMenuKey, position, descriptor);
        }

        public int InsertMenuItem(MenuItemKey targetMenuKey, int position, MenuItemDescriptor descriptor)
        {
            if (!targetMenuKey.IsValid() || descriptor == null || !descriptor.Key.IsEffectual())
            {
                return -1;
            }

            // Negative positions are moved up to 0. Positions past the end are handled later by
            // InsertMenuElementInternal, which appends instead. For example, position 9 in a
            // three-item menu goes in at index 3.
            if (position < 0)
            {
                position = 0;
            }

            int newItemPos = -1;

            ExecuteOnDispatcher(() =>
            {
                lock (objectLocker)
                {
                    if (!HasMenuElement(descriptor.Key))
                    {
                        newItemPos = InsertMenuItemInternal(targetMenuKey, position, descriptor);
                    }
                }
            });

            return newItemPos;
        }

        public int InsertMenuItem(MenuItemKey targetMenuKey, MenuItemKey relativeItemKey, MenuItemKey newMenuItemKey,
                                  string newMenuText)
        {
            var descriptor =
                new MenuItemDescriptor
                {
                    Key = newMenuItemKey,
                    HeaderText = newMenuText
                };

            return InsertMenuItem(targetMenuKey, relativeItemKey, descriptor);
        }

        /// <summary>
        /// The new item goes in at the relative item's current index, so it ends up just before
        /// that item. See InsertMenuElementInternal for what happens when the relative key is not
        /// found.
        /// </summary>
        public int InsertMenuItem(MenuItemKey targetMenuKey, MenuItemKey relativeItemKey, MenuItemDescriptor descriptor)
        {
            if (!targetMenuKey.IsValid() || !relativeItemKey.IsEffectual() || descriptor == null || !descriptor.Key.IsEffectual())
            {
                return -1;
            }

            var newItemPos = -1;

            ExecuteOnDispatcher(() =>
            {
                lock (objectLocker)
                {
                    if (!HasMenuElement(descriptor.Key))
                    {
                        newItemPos = InsertMenuItemInternal(targetMenuKey, relativeItemKey, descriptor);
                    }
                }
            });

            return newItemPos;
        }

        public int InsertSubMenuItem(MenuItemKey targetMenuKey, int position, MenuItemKey newMenuItemKey, string newMenuText)
        {
            if (!targetMenuKey.IsValid() || !newMenuItemKey.IsEffectual())
            {
                return -1;
            }

            var subMenuHeader =
                new MenuItemDescriptor
                {
                    Key = newMenuItemKey,
                    HeaderText = newMenuText,
                    IsSubMenuHeader = true
                };

            return InsertMenuItem(targetMenuKey, position, subMenuHeader);
        }

        public int InsertSubMenuItem(MenuItemKey targetMenuKey, MenuItemKey relativeItemKey, MenuItemKey newMenuItemKey, string newMenuText)
        {
            if (!targetMenuKey.IsValid() || !relativeItemKey.IsEffectual() || !newMenuItemKey.IsEffectual())
            {
                return -1;
            }

            var subMenuHeader =
                new MenuItemDescriptor
                {
                    Key = newMenuItemKey,
                    HeaderText = newMenuText,
                    IsSubMenuHeader = true
                };

            return InsertMenuItem(targetMenuKey, relativeItemKey, subMenuHeader);
        }

        /// <summary>
        /// Negative positions are moved to 0 here, before InsertSeparatorInternal, which would
        /// otherwise turn a negative position away with -1.
        /// </summary>
        public int InsertSeparator(MenuItemKey targetMenuKey, int position, MenuItemKey separatorId)
        {
            if (!targetMenuKey.IsValid() || !separatorId.IsEffectual())
            {
                return -1;
            }

            if (position < 0)
            {
                position = 0;
            }

            int newItemPos = -1;

            ExecuteOnDispatcher(() =>
            {
                lock (objectLocker)
                {
                    if (!HasMenuElement(separatorId))
                    {
                        newItemPos = InsertSeparatorInternal(targetMenuKey, position, separatorId);
                    }
                }
            });

            return newItemPos;
        }

        public int InsertSeparator(MenuItemKey targetMenuKey, MenuItemKey relativeItemKey, MenuItemKey separatorId)
        {
            if (!targetMenuKey.IsValid() || !relativeItemKey.IsEffectual() || !separatorId.IsEffectual())
            {
                return -1;
            }

            var newItemPos = -1;

            ExecuteOnDispatcher(() =>
            {
                lock (objectLocker)
                {
                    if (!HasMenuElement(separatorId))
                    {
                        newItemPos = InsertSeparatorInternal(targetMenuKey, relativeItemKey, separatorId);
                    }
                }
            });

            return newItemPos;
        }

        public bool RemoveMenuItem(MenuItemKey menuItemKey)
        {
            if (!menuItemKey.IsEffectual())
            {
                return false;
            }

            // The lookup runs before the dispatcher block. It is safe from any thread because
            // GetMenuItemElement does its own walk through ExecuteOnDispatcher.
            var targetItem = GetMenuItemElement(menuItemKey) as Control;

            if (targetItem == null)
            {
                // The specified menu item doesn't exist or is not in the UI yet.  No action necessary.
                return false;
            }

            // Only MenuItem and Separator elements can be removed this way, so the root and other
            // controls declared under the menu stay put.
            if (!(targetItem is MenuItem) && !(targetItem is Separator))
            {
                return false;
            }

            var result = false;

            ExecuteOnDispatcher(() =>
            {
                ItemCollection itemCollection = null;
                // Parent is the logical parent. For a top-level item this is the Menu or
                // ContextMenu itself, and for a nested item it is the header MenuItem that holds
                // it.
                var parentMenu = targetItem.Parent;

                if (parentMenu is MenuBase)
                {
                    itemCollection = ((MenuBase)parentMenu).Items;
                }
                else if (parentMenu is MenuItem)
                {
                    itemCollection = ((MenuItem)parentMenu).Items;
                }

                // Only a MenuBase or MenuItem parent is handled. For any other parent, nothing
                // is removed, but true is still returned.
                itemCollection?.Remove(targetItem);

                result = true;
            });

            return result;
        }

        public bool RemoveMenuItem(MenuItemKey menuKey, int position)
        {
            if (!menuKey.IsValid())
            {
                return false;
            }

            if (position < 0)
            {
                return false;
            }

            // Null resolves to RootMenu, so this overload can remove directly from the root's
            // items.
            var targetMenuItem = GetMenuItemElement(menuKey) as ItemsControl;

            if (targetMenuItem == null)
            {
                // A missing or non-ItemsControl target returns true with nothing removed. Out-of-range
                // positions also return true.
                return true;
            }

            ExecuteOnDispatcher(() =>
            {
                // Any ItemsControl target is handled, the root menu included.
                if (targetMenuItem.HasItems && position < targetMenuItem.Items.Count)
                {
                    targetMenuItem.Items.RemoveAt(position);
                }
            });

            return true;
        }

        /// <summary>
        /// Resets the menu by removing all of its items - except for the static elements defined in XAML.
        /// </summary>
        public void ResetMenu()
        {
            // Runs in a fixed order: top-level App items, then sub-menu headers and any App items
            // still left, then App separators. Only AppMenuItem and AppMenuSeparator instances are
            // searched for, so controls of other types stay.
            ExecuteOnDispatcher(() =>
            {
                lock (objectLocker)
                {
                    this.RemoveTopLevelElementsInternal();
                    this.RemoveSubMenuElementsInternal();
                    this.RemoveSeparatorElementsInternal();
                }
            });
        }

        public bool EnableMenuItem(MenuItemKey menuItemKey, bool enable)
        {
            if (!menuItemKey.IsEffectual())
            {
                return false;
            }

            var targetMenuElement = GetMenuItemElement(menuItemKey);

            if (targetMenuElement == null)
            {
                return false;
            }

            // IsEnabled is defined on FrameworkElement's base, so this works for separators and
            // for the root as well as for items.
            ExecuteOnDispatcher(() => targetMenuElement.IsEnabled = enable);

            return true;
        }

        public bool CheckMenuItem(MenuItemKey menuItemKey, bool state)
        {
            if (!menuItemKey.IsEffectual())
            {
                return false;
            }

            // Checking needs a MenuItem. A separator or any other element returns false.
            var targetMenuElement = GetMenuItemElement(menuItemKey) as MenuItem;

            if (targetMenuElement == null)
            {
                return false;
            }

            var result = false;
            ExecuteOnDispatcher(
                () =>
                {
                    // A MenuItem that is not checkable is left alone and the result stays false,
                    // so callers can tell the state was not applied.
                    if (!targetMenuElement.IsCheckable)
                    {
                        return;
                    }

                    targetMenuElement.IsChecked = state;
                    result = true;
                });

            return result;
        }

        public bool ModifyMenuItem(MenuItemKey menuItemKey, MenuItemInfo info)
        {
            if (!menuItemKey.IsEffectual() || info == null)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Private Processing

        /// <summary>
        /// When called from another thread, Dispatcher.Invoke blocks until the callback has run.
        /// That is why the pattern of setting a local inside the lambda and returning it afterwards
        /// gives the final value. Nested calls made from the UI thread pass CheckAccess and run
        /// inline.
        /// </summary>
        protected void ExecuteOnDispatcher(Action callback)
        {
            if (callback == null)
            {
                return;
            }

            var dispatcher = Dispatcher;

            if (dispatcher.CheckAccess())
            {
                callback();
            }
            else
            {
                dispatcher.Invoke(callback);
            }
        }

        /// <summary>
        /// Looks only at the MenuItem's own items and returns null for a null or empty item.
        /// </summary>
        protected FrameworkElement GetMenuItemElement(MenuItem menuItem, int position)
        {
            FrameworkElement element = null;

            ExecuteOnDispatcher(() =>
            {
                if ((menuItem != null) && menuItem.HasItems)
                {
                    element = GetMenuItemElement(menuItem.Items, position) as FrameworkElement;
                }
            });

            return element;
        }

        protected FrameworkElement GetMenuItemElement(MenuItemKey menuItemKey)
        {
            // Invalid never matches. Null stands for the root and is returned without walking the
            // tree.
            if (menuItemKey == MenuItemKey.Invalid)
            {
                return null;
            }

            if (menuItemKey == MenuItemKey.Null)
            {
                return RootMenu;
            }

            FrameworkElement element = null;

            ExecuteOnDispatcher(() =>
            {
                // Each candidate in the logical tree under the root is compared through
                // GetMenuItemKey, so App elements match on their stored key and other elements
                // match on a hash-based key.
                element =
                    LogicalTreeUtilities.FindLogicalChild<FrameworkElement>(
                        RootMenu,
                        currentItem => (currentItem != null) && (GetMenuItemKey(currentItem) == menuItemKey));
            });

            return element;
        }

        protected FrameworkElement GetMenuItemElement(MenuItemKey menuKey, int position)
        {
            if (menuKey == MenuItemKey.Invalid)
            {
                return null;
            }

            FrameworkElement element = null;

            ExecuteOnDispatcher(() =>
            {
                ItemCollection itemCollection = null;

                if (menuKey == MenuItemKey.Null)
                {
                    itemCollection = RootMenu.Items;
                }
                else
                {
                    // A non-root target has to be a MenuItem. A key naming a separator leaves
                    // itemCollection null, and the helper then returns null.
                    var item = GetMenuItemElement(menuKey) as MenuItem;

                    if (item != null)
                    {
                        itemCollection = item.Items;
                    }
                }

                element = GetMenuItemElement(itemCollection, position) as FrameworkElement;
            });

            return element;
        }

        private void OnExecuteMenuCommand(AppCommand command)
        {
            if (command == null)
            {
                return;
            }

            // Handlers get the result of DeepCopy, not the command object stored as the item's
            // CommandParameter. _Command starts with an empty handler, so the event can be raised
            // even when no one has subscribed.
            _Command?.Invoke(this,
                new AppCommandEventArgs
                {
                    Command = command.DeepCopy()
                });
        }

        /// <summary>
        /// Fills in only what the descriptor's command leaves empty. For example, with no command,
        /// key value 42 and header "Open", it yields Key AppCommandKey(42), Label "Open",
        /// CommandParameter "" and Source "Menu" (the default CommandSourceDescriptor).
        /// </summary>
        private static AppCommand MakeCommand(MenuItemDescriptor descriptor, string commandSource)
        {
            if (descriptor == null || !descriptor.Key.IsEffectual())
            {
                return null;
            }

            // Starts from a copy so that filling in defaults never changes the AppCommand held by
            // the caller's descriptor.
            var command = descriptor.Command != null
                ? descriptor.Command.DeepCopy()
                : new AppCommand();

            if (command.Key == AppCommandKey.Null)
            {
                command.Key = new AppCommandKey(descriptor.Key.Value);
            }

            if (string.IsNullOrEmpty(command.Label))
            {
                command.Label = descriptor.HeaderText != null
                    ? string.Copy(descriptor.HeaderText)
                    : string.Empty;
            }

            if (command.CommandParameter == null)
            {
                command.CommandParameter = string.Empty;
            }

            if (string.IsNullOrEmpty(command.Source))
            {
                command.Source = commandSource ?? string.Empty;
            }

            return command;
        }

        #endregion

        #region Private Menu Element Construction

        /// <summary>
        /// Creates a <see cref="MenuInfo"/> instance based on the profile of the target menu.
        /// </summary>
        /// <param name="menu">The menu</param>
        /// <param name="menuName">The name that identifies the root-level menu.</param>
        /// <returns>A newly created <see cref="MenuInfo"/> instance.</returns>
        private static MenuInfo CreateMenuInfo(MenuBase menu, string menuName)
        {
            if (menu == null)
            {
                return null;
            }

            // Menu and ContextMenu are the only MenuBase types that get a MenuInfo. The key comes
            // from the control's hash code.
            var windowMenu = menu as Menu;

            if (windowMenu != null)
            {
                var menuHasher = windowMenu.GetHashCode();
                return new MenuInfo(new MenuKey(menuHasher), MenuType.WindowMenu)
                {
                    Name = string.IsNullOrEmpty(menuName) ? menuHasher.GetHashCode().ToString() : menuName
                };
            }

            var contextMenu = menu as ContextMenu;

            if (contextMenu != null)
            {
                var menuHasher = contextMenu.GetHashCode();
                return new MenuInfo(new MenuKey(menuHasher), MenuType.ContextMenu)
                {
                    Name = string.IsNullOrEmpty(menuName) ? menuHasher.GetHashCode().ToString() : menuName
                };
            }

            return null;
        }

        /// <summary>
        /// Creates a <see cref="MenuInfo"/> instance based on the profile of the target sub-menu.
        /// </summary>
        /// <param name="subMenu">The sub-menu</param>
        /// <param name="menuName">The name that identifies the parent menu.</param>
        /// <returns>A newly created <see cref="MenuInfo"/> instance.</returns>
        private static MenuInfo CreateMenuInfo(MenuItem subMenu, string menuName)
        {
            if (subMenu == null)
            {
                return null;
            }

            var menuHasher = subMenu.GetHashCode();
            return new MenuInfo(new MenuKey(menuHasher), MenuType.SubMenu)
            {
                Name = string.IsNullOrEmpty(menuName) ? menuHasher.GetHashCode().ToString() : menuName
            };
        }

        /// <summary>
        ///     Creates a <see cref="MenuElement"/> instance from a <see cref="MenuItemDescriptor"/>.
        /// </summary>
        /// <param name="descriptor">The <see cref="MenuItemDescriptor"/> that contains the information required to create the <see cref="MenuItem"/></param>
        /// <param name="commandAction">
        ///     The method to execute when the <see cref="MenuItem"/> instance is invoked.
        /// </param>
        private static MenuElement CreateMenuItem(MenuItemDescriptor descriptor, Action<AppCommand> commandAction, string commandSourceDescriptor)
        {
            // Returns null for a missing descriptor or an unusable key, and every caller then
            // returns -1.
            if (descriptor == null || !descriptor.Key.IsEffectual())
            {
                return null;
            }

            var menuItem = new AppMenuItem(descriptor);

            // A sub-menu header gets no command. Any other item gets a DelegateCommand whose
            // parameter is the AppCommand built here, so clicking it calls OnExecuteMenuCommand
            // with that command.
            if (!descriptor.IsSubMenuHeader)
            {
                // Create the user-invocable menu item
                menuItem.Command = new DelegateCommand<AppCommand>(commandAction);
                menuItem.CommandParameter = MakeCommand(descriptor, commandSourceDescriptor);
            }

            return new MenuElement
            {
                Key = descriptor.Key,
                Item = menuItem
            };
        }

        private static MenuElement CreateSeparator(MenuItemKey separatorId)
        {
            if (!separatorId.IsEffectual())
            {
                return null;
            }

            var separatorControl = new AppMenuSeparator(separatorId);

            return new MenuElement
            {
                Key = separatorId,
                Item = separatorControl
            };
        }
        #endregion

        #region Static Methods

        #region Private Helper methods

        /// <summary>
        /// Takes a CollectionView so that ItemCollection can be passed in. It returns null for a
        /// null or empty collection and for any position outside 0 to Count-1.
        /// </summary>
        private static object GetMenuItemElement(CollectionView itemCollection, int position)
        {
            if ((itemCollection == null) || (itemCollection.Count == 0))
            {
                return null;
            }

            if ((position < 0) || (position >= itemCollection.Count))
            {
                return null;
            }

            return itemCollection.GetItemAt(position);
        }

        private static int AppendMenuElementInternal(IList itemCollection, MenuElement menuElement)
        {
            if ((itemCollection == null) || (menuElement?.Item == null))
            {
                return -1;
            }

            // IList.Add returns the index of the new entry, and the public append methods pass
            // that index on unchanged.
            return itemCollection.Add(menuElement.Item);
        }

        private static int InsertMenuElementInternal(IList itemCollection, int position, MenuElement menuElement)
        {
            if ((itemCollection == null) || (menuElement?.Item == null))
            {
                return -1;
            }

            var menuItem = menuElement.Item;

            // A position past the last index appends. With three items, position 3 or 7 adds at
            // index 3. An empty collection appends even for position 0, because Count-1 is then
            // -1.
            if (position > (itemCollection.Count - 1))
            {
                return itemCollection.Add(menuItem);
            }

            // Negative positions reach this point from the relative-key overload when no match was
            // found, and they are inserted at index 0.
            var insertPos = (position >= 0) ? position : 0;
            itemCollection.Insert(insertPos, menuItem);

            return insertPos;
        }

        #endregion

        #region Private Processing

        private Dispatcher GetDispatcher()
        {
            if (RootMenu == null)
            {
                throw new InvalidOperationException("No Menu");
            }

            // The dispatcher of the thread that created the root control. Every change to the tree
            // is sent through it.
            return RootMenu.Dispatcher;
        }

        private int AppendMenuItemInternal(MenuItemKey targetMenuKey, MenuItemDescriptor descriptor)
        {
            if (!targetMenuKey.IsValid() || descriptor == null || !descriptor.Key.IsEffectual())
            {
                return -1;
            }

            // The target must be an ItemsControl that can hold children. A separator key therefore
            // fails here with -1.
            var itemCollection = GetMenuItemElement(targetMenuKey) as ItemsControl;

            if (itemCollection == null)
            {
                return -1;
            }

            // CommandSourceDescriptor is read through the virtual property so that an override
            // changes the Source of every item this manager creates.
            var menuElement = CreateMenuItem(descriptor, OnExecuteMenuCommand, CommandSourceDescriptor);

            if (menuElement?.Item == null)
            {
                return -1;
            }

            return AppendMenuElementInternal(itemCollection.Items, menuElement);
        }

        private int AppendSeparatorInternal(MenuItemKey targetMenuKey, MenuItemKey separatorId)
        {
            if (!targetMenuKey.IsValid() || !separatorId.IsEffectual())
            {
                return -1;
            }

            var menuItem = GetMenuItemElement(targetMenuKey) as ItemsControl;

            if (menuItem == null)
            {
                return -1;
            }

            var menuElement = CreateSeparator(separatorId);

            if (menuElement?.Item == null)
            {
                return -1;
            }

            return AppendMenuElementInternal(menuItem.Items, menuElement);
        }

        private int InsertMenuItemInternal(MenuItemKey targetMenuKey, int position, MenuItemDescriptor descriptor)
        {
            if (!targetMenuKey.IsValid() || descriptor == null || !descriptor.Key.IsEffectual())
            {
                return -1;
            }

            var itemCollection = GetMenuItemElement(targetMenuKey) as ItemsControl;

            if (itemCollection == null)
            {
                return -1;
            }

            var menuElement = CreateMenuItem(descriptor, OnExecuteMenuCommand, CommandSourceDescriptor);

            if (menuElement?.Item == null)
            {
                return -1;
            }

            return InsertMenuElementInternal(itemCollection.Items, position, menuElement);
        }

        private int InsertSeparatorInternal(MenuItemKey targetMenuKey, int position, MenuItemKey separatorId)
        {
            // Here negative positions are turned away rather than moved to 0. The public
            // InsertSeparator moves them to 0 before calling this method.
            if (position < 0 || !targetMenuKey.IsValid() || !separatorId.IsEffectual())
            {
                return -1;
            }

            var item = GetMenuItemElement(targetMenuKey) as ItemsControl;

            if (item == null)
            {
                return -1;
            }

            var menuElement = CreateSeparator(separatorId);

            if (menuElement?.Item == null)
            {
                return -1;
            }

            return InsertMenuElementInternal(item.Items, position, menuElement);
        }

        private int InsertMenuItemInternal(MenuItemKey targetMenuKey, MenuItemKey relativeItemKey, MenuItemDescriptor descriptor)
        {
            if (!targetMenuKey.IsValid() || !relativeItemKey.IsEffectual() || descriptor == null || !descriptor.Key.IsEffectual())
            {
                return -1;
            }

            var itemCollection = GetMenuItemElement(targetMenuKey) as ItemsControl;

            if (itemCollection == null)
            {
                return -1;
            }

            var menuElement = CreateMenuItem(descriptor, OnExecuteMenuCommand, CommandSourceDescriptor);

            if (menuElement?.Item == null)
            {
                return -1;
            }

            return InsertMenuElementInternal(itemCollection.Items, relativeItemKey, menuElement);
        }

        private int InsertSeparatorInternal(MenuItemKey targetMenuKey, MenuItemKey relativeItemKey,
                                            MenuItemKey separatorId)
        {
            if (!targetMenuKey.IsValid() || !relativeItemKey.IsEffectual() || !separatorId.IsEffectual())
            {
                return -1;
            }

            var itemCollection = GetMenuItemElement(targetMenuKey) as ItemsControl;

            if (itemCollection == null)
            {
                return -1;
            }

            var menuElement = CreateSeparator(separatorId);

            if (menuElement?.Item == null)
            {
                return -1;
            }

            return InsertMenuElementInternal(itemCollection.Items, relativeItemKey, menuElement);
        }

        private int InsertMenuElementInternal(IList itemCollection, MenuItemKey relativeItemKey, MenuElement menuElement)
        {
            if ((itemCollection == null) || !relativeItemKey.IsEffectual() || (menuElement?.Item == null))
            {
                return -1;
            }

            var relativePos = -1;

            // Searches only the target's own items, in order, and stops at the first element whose
            // key matches.
            for (var curIndex = 0; curIndex < itemCollection.Count; ++curIndex)
            {
                var menuItem = itemCollection[curIndex] as FrameworkElement;

                if (menuItem != null && GetMenuItemKey(menuItem) == relativeItemKey)
                {
                    relativePos = curIndex;
                    break;
                }
            }

            // If the relative key is not among these items, relativePos stays -1 and the new
            // element goes in at index 0. For [A, B, C] with relative B, it goes in at index 1,
            // before B.
            return InsertMenuElementInternal(itemCollection, relativePos, menuElement);
        }

        private void RemoveTopLevelElementsInternal()
        {
            // The filter is built from the Role values that WPF gives items placed directly in a
            // Menu, so only App items at the top of the root are removed by this pass.
            var toBeRemoved =
                LogicalTreeUtilities.GetLogicalChildCollection<AppMenuItem>(RootMenu)
                    .Where(
                        (item) =>
                            (item.Role == MenuItemRole.TopLevelHeader) || (item.Role == MenuItemRole.TopLevelItem));

            foreach (var item in toBeRemoved)
            {
                RootMenu.Items.Remove(item);
            }
        }

        private void RemoveSubMenuElementsInternal()
        {
            var toBeRemoved =
                LogicalTreeUtilities.GetLogicalChildCollection<AppMenuItem>(RootMenu)
                    .Where(
                        (item) =>
                            (item.Role == MenuItemRole.SubmenuHeader));

            // Remove top-level sub-menu items
            foreach (var item in toBeRemoved)
            {
                // A header is removed from whichever ItemsControl holds it. Once removed, its
                // children are no longer under RootMenu and leave with it.
                var itemParent = item.Parent as ItemsControl;

                itemParent?.Items.Remove(item);
            }

            // Remove all items inside sub-menus.
            var subMenuItems = LogicalTreeUtilities.GetLogicalChildCollection<AppMenuItem>(RootMenu);

            foreach (var subMenuItem in subMenuItems)
            {
                var subMenuItemParent = subMenuItem.Parent as ItemsControl;

                subMenuItemParent?.Items.Remove(subMenuItem);
            }
        }

        private void RemoveSeparatorElementsInternal()
        {
            var separatorItems = LogicalTreeUtilities.GetLogicalChildCollection<AppMenuSeparator>(RootMenu);

            foreach (var sepItem in separatorItems)
            {
                // Separators whose logical parent is not a Control are skipped and stay in place.
                var sepItemParent = sepItem.Parent as Control;

                if (sepItemParent == null)
                {
                    continue;
                }

                // A separator whose parent is a Menu or ContextMenu is removed from the root.
                if (sepItemParent is MenuBase)
                {
                    RootMenu.Items.Remove(sepItem);
                }
                else if (sepItemParent is MenuItem)
                {
                    ((MenuItem)sepItemParent).Items.Remove(sepItem);
                }
            }
        }

        #endregion

        #endregion

        #region Private Members

        /// <summary>
        /// A single lock shared by the insert methods, ResetMenu and the event accessors. Monitor
        /// locks are reentrant, so the nested calls made while it is held do not deadlock.
        /// </summary>
        private readonly object objectLocker = new object();

        /// <summary>
        /// Starts with an empty handler so the backing delegate is never null, even after every
        /// subscriber has been removed.
        /// </summary>
        private event EventHandler<AppCommandEventArgs> _Command = (e, m) =>
        {
            // a null-object instance
        };

        #endregion
        #endregion
    }
}
