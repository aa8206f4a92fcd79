namespace SeldaNix.AppUI.Modules.Shell
{
    using SeldaNix.ApplicationCore.Interfaces;
    using SeldaNix.ApplicationCore.Modules;
    using SeldaNix.AppUI.Shell;
    using SeldaNix.AppUI.Shell.Interfaces;
    using SeldaNix.Logging;
    using SeldaNix.Logging.Interfaces;

    using Newtonsoft.Json.Linq;
    using ReactNative.Bridge;

    using System;

    /// <summary>
    /// Provides UI Level functionality -- Collaboration, Login, Chat, etc.
    /// </summary>
    public class ShellUIModule : WindowManagerModule
    {
        /// <summary>
        /// This is null when WindowManager is not an IShellWindowManager. The shell-specific
        /// methods below use ?., so in that case they do nothing and the script sees no error.
        /// </summary>
        private IShellWindowManager ShellWindowManager => WindowManager as IShellWindowManager;

        private readonly ILogger logger = new LazyLogger<ShellUIModule>();
        /// <summary>
        /// Initializes a new instance of the <see cref="ShellUIModule"/> class.
        /// </summary>
        /// <param name="reactContext">React context</param>
        /// <param name="dependency">Dependency</param>
        public ShellUIModule(ReactContext reactContext, IShellWindowManager dependency)
            : base(reactContext, dependency)
        {
        }
        
        /// <summary>
        /// Gets a value indicating whether the module can override existing modules with the same name.
        /// </summary>
        public override bool CanOverrideExistingModule => true;

        /// <summary>
        /// Fire-and-forget: there is no promise, so a missing shell window manager is silently
        /// ignored.
        /// </summary>
        [ReactMethod]
        public void showTitleBarText(bool show)
        {
            ShellWindowManager?.ShowTitleBarText(show);
        }

        [ReactMethod]
        public void setBackgroundType(string type)
        {
            // The type string is passed on unchanged and is not checked here.
            ShellWindowManager?.SetBackgroundByType(type);
        }

        [ReactMethod]
        public void setCustomBranding(JObject brandingData, IPromise promise)
        {
            // Throws instead of rejecting, because without a promise there is nothing to report
            // the failure through.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // The manager is checked before the data, so an unusable manager is reported as
            // InvalidState even when the data is also missing.
            if (ShellWindowManager?.BrandingManager == null)
            {
                promise.Reject(WindowManagerModuleErrorCode.InvalidState.ToString(), "Window manager or branding manager are null");
                return;
            }
            
            if (brandingData == null)
            {
                promise.Reject(WindowManagerModuleErrorCode.InvalidArgs.ToString(), "Branding data is missing");
                return;
            }

            try
            {
                // A missing "url" key yields a null token. ToString then throws, and the call is
                // rejected with InternalError rather than InvalidArgs. A non-string value is
                // accepted and becomes its text.
                string url = brandingData["url"].ToString();
                // Only the logo URL is set here; EnterpriseLogoData stays null.
                Branding branding = new Branding()
                {
                    EnterpriseLogoUrl = url
                };

                ShellWindowManager.BrandingManager.ApplyCustomBranding(branding);

                // Resolved only after ApplyCustomBranding returns without throwing.
                promise.Resolve(true);
            }
            catch (Exception ex)
            {
                // The whole exception is logged, and the script also receives it through the
                // rejection.
                logger.Error($"Failed to set custom branding - {ex}");
                promise.Reject(WindowManagerModuleErrorCode.InternalError.ToString(), "Failed to set custom branding", ex);
            }
        }

        [ReactMethod]
        public void setDefaultBranding()
        {
            // There is no promise, so nothing happens and nothing is reported when either manager
            // is missing.
            ShellWindowManager?.BrandingManager?.ApplyDefaultBranding();
        }

        #region Window Members

        /// <summary>
        /// Gets a value indicating whether UI was loaded or not
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getIsLoaded(IPromise promise)
        {
            // This and every member below hide the base method with new and add [ReactMethod], so
            // they are exported on this module; each body only forwards to base. A call made
            // through a WindowManagerModule reference reaches the base method, not these.
            base.getIsLoaded(promise);
        }

        /// <summary>
        /// Gets a value indicating whether UI was active or not
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getIsActive(IPromise promise)
        {
            base.getIsActive(promise);
        }

        /// <summary>
        /// Gets the current UI state
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getWindowState(IPromise promise)
        {
            base.getWindowState(promise);
        }

        /// <summary>
        /// Gets a value indicating whether UI was minimized or not
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getIsMinimized(IPromise promise)
        {
            base.getIsMinimized(promise);
        }

        /// <summary>
        /// Gets a value indicating whether UI was maximized or not
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getIsMaximized(IPromise promise)
        {
            base.getIsMaximized(promise);
        }

        /// <summary>
        /// Gets a value indicating whether UI was foreground UI or not
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getIsForeground(IPromise promise)
        {
            base.getIsForeground(promise);
        }

        /// <summary>
        /// Gets a value indicating whether UI was closed or not
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getIsClosed(IPromise promise)
        {
            base.getIsClosed(promise);
        }

        /// <summary>
        /// Gets the dimensions of the window
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getDimensions(IPromise promise)
        {
            base.getDimensions(promise);
        }

        /// <summary>
        /// Sets dimensions of UI
        /// </summary>
        /// <param name="width">The width of the window</param>
        /// <param name="height">The height of the window</param>
        [ReactMethod]
        public new void setDimensions(int width, int height)
        {
            // No promise is returned, so the script cannot tell whether the size was applied. The
            // values are not checked here. setLocation and setBounds behave the same way.
            base.setDimensions(width, height);
        }

        /// <summary>
        /// Gets the location of the window
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getLocation(IPromise promise)
        {
            base.getLocation(promise);
        }

        /// <summary>
        /// Sets the location of the window
        /// </summary>
        /// <param name="x">The x-axis value</param>
        /// <param name="y">The y-axis value</param>
        [ReactMethod]
        public new void setLocation(int x, int y)
        {
            base.setLocation(x, y);
        }

        /// <summary>
        /// Gets window bounds
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getBounds(IPromise promise)
        {
            base.getBounds(promise);
        }

        /// <summary>
        /// Sets the window bounds
        /// </summary>
        /// <param name="x">The x-axis value</param>
        /// <param name="y">The y-axis value</param>
        /// <param name="width">The width</param>
        /// <param name="height">The height</param>
        [ReactMethod]
        public new void setBounds(int x, int y, int width, int height)
        {
            // All four values go to base in one call, so position and size change together rather
            // than in two steps.
            base.setBounds(x, y, width, height);
        }

        /// <summary>
        /// Gets bounding monitor
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getBoundingMonitor(IPromise promise)
        {
            base.getBoundingMonitor(promise);
        }

        /// <summary>
        /// Gets window title
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getWindowTitle(IPromise promise)
        {
            base.getWindowTitle(promise);
        }

        /// <summary>
        /// Sets the window title
        /// </summary>
        /// <param name="title">The title</param>
        [ReactMethod]
        public new void setWindowTitle(string title)
        {
            // Fire-and-forget like the other setters; a null or empty title is passed on
            // unchanged.
            base.setWindowTitle(title);
        }

        /// <summary>
        /// Sets the UI background as per the brush provided
        /// </summary>
        /// <param name="brush">The <see cref="SeldaNix.ApplicationCore.Interfaces.IBrush"/> to be applied to shell as a background</param>
        [ReactMethod]
        public new void setBackground(JObject brush)
        {
            // The brush arrives as raw JSON and is handed to base without parsing here.
            base.setBackground(brush);
        }

        /// <summary>
        /// Activates the UI
        /// </summary>
        [ReactMethod]
        public new void activate()
        {
            base.activate();
        }

        /// <summary>
        /// Restores the UI
        /// </summary>
        [ReactMethod]
        public new void restore()
        {
            base.restore();
        }

        /// <summary>
        /// Minimizes the UI
        /// </summary>
        [ReactMethod]
        public new void minimize()
        {
            base.minimize();
        }

        /// <summary>
        /// Maximizes the UI
        /// </summary>
        [ReactMethod]
        public new void maximize()
        {
            base.maximize();
        }

        /// <summary>
        /// Brings the UI to foreground
        /// </summary>
        [ReactMethod]
        public new void bringToFront()
        {
            base.bringToFront();
        }

        /// <summary>
        /// Send the UI to back
        /// </summary>
        [ReactMethod]
        public new void sendToBack()
        {
            base.sendToBack();
        }

        /// <summary>
        /// Sets the user idle time, so window can show based on desired idle time 
        /// </summary>
        [ReactMethod]
        public new void setIdleTime(int timeInSeconds)
        {
            // The value is in seconds, as the parameter name says, and is not validated here.
            base.setIdleTime(timeInSeconds);
        }
        #endregion Window Members

        #region MenuManager Members

        /// <summary>
        /// Gets a value indicating whether application has menu structure attached
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getHasMenu(IPromise promise)
        {
            // From here on every menu member takes a promise, so results and failures reach the
            // script; arguments are forwarded unchanged.
            base.getHasMenu(promise);
        }

        /// <summary>
        /// Gets the root menu
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getRootMenu(IPromise promise)
        {
            base.getRootMenu(promise);
        }

        /// <summary>
        /// Gets the menu tree structure from the root node
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getMenuInfo(IPromise promise)
        {
            base.getMenuInfo(promise);
        }

        /// <summary>
        /// Executes the context menu test
        /// </summary>
        /// <param name="contextMenuOwnerName">The context menu owner name to use to create a specific test menu</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void executeContextMenuTest(string contextMenuOwnerName, IPromise promise)
        {
            base.executeContextMenuTest(contextMenuOwnerName, promise);
        }

        /// <summary>
        /// Gets the menu item
        /// </summary>
        /// <param name="parentMenuKey">The parent menu key</param>
        /// <param name="position">The position</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getMenuItem(int parentMenuKey, int position, IPromise promise)
        {
            // parentMenuKey identifies a menu by key, while position is an index among its
            // children.
            base.getMenuItem(parentMenuKey, position, promise);
        }

        /// <summary>
        /// Gets the menu item count
        /// </summary>
        /// <param name="parentMenuKey">The parent menu key</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getMenuItemCount(int parentMenuKey, IPromise promise)
        {
            base.getMenuItemCount(parentMenuKey, promise);
        }

        /// <summary>
        /// Gets the menu item info
        /// </summary>
        /// <param name="menuItemKey">The menu item key</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void getMenuItemInfo(int menuItemKey, IPromise promise)
        {
            base.getMenuItemInfo(menuItemKey, promise);
        }

        /// <summary>
        /// Appends a menu item
        /// </summary>
        /// <param name="targetMenuKey">The target menu key</param>
        /// <param name="descriptor">The menu item descriptor</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void appendMenuItem(int targetMenuKey, JObject descriptor, IPromise promise)
        {
            // The descriptor is passed on as raw JSON and is not validated here.
            base.appendMenuItem(targetMenuKey, descriptor, promise);
        }

        /// <summary>
        /// Appends a separator 
        /// </summary>
        /// <param name="targetMenuKey">The target menu key</param>
        /// <param name="separatorKey">The assigned separator key</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void appendSeparator(int targetMenuKey, int separatorKey, IPromise promise)
        {
            // The caller supplies the key for the new separator; none is generated here.
            base.appendSeparator(targetMenuKey, separatorKey, promise);
        }

        /// <summary>
        /// Inserts menu item at specified position
        /// </summary>
        /// <param name="targetMenuKey">The target menu key</param>
        /// <param name="position">The position where to insert the menu item</param>
        /// <param name="descriptor">The menu item descriptor</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void insertMenuItem(int targetMenuKey, int position, JObject descriptor, IPromise promise)
        {
            // This is the position variant. insertMenuItemByKey names the insertion point by an
            // existing item's key instead, which keeps pointing at the same item when items before
            // it are added or removed.
            base.insertMenuItem(targetMenuKey, position, descriptor, promise);
        }

        /// <summary>
        /// Inserts menu item at specified position
        /// </summary>
        /// <param name="targetMenuKey">The target menu key</param>
        /// <param name="relativeItemKey">The item before which is the menu item is to be inserted</param>
        /// <param name="descriptor">The menu item descriptor</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void insertMenuItemByKey(int targetMenuKey, int relativeItemKey, JObject descriptor, IPromise promise)
        {
            base.insertMenuItemByKey(targetMenuKey, relativeItemKey, descriptor, promise);
        }

        /// <summary>
        /// Inserts separator at specified position
        /// </summary>
        /// <param name="targetMenuKey">The target menu key</param>
        /// <param name="position">The position where to insert the separator</param>
        /// <param name="separatorKey">The separator key</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void insertSeparator(int targetMenuKey, int position, int separatorKey, IPromise promise)
        {
            base.insertSeparator(targetMenuKey, position, separatorKey, promise);
        }

        /// <summary>
        /// Inserts menu item at specified position
        /// </summary>
        /// <param name="targetMenuKey">The target menu key</param>
        /// <param name="relativeItemKey">The item before which is the menu item is to be inserted</param>
        /// <param name="separatorKey">The separator key</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void insertSeparatorByKey(int targetMenuKey, int relativeItemKey, int separatorKey, IPromise promise)
        {
            // Same relation to insertSeparator as insertMenuItemByKey has to insertMenuItem.
            base.insertSeparatorByKey(targetMenuKey, relativeItemKey, separatorKey, promise);
        }

        /// <summary>
        /// Removes the menu item
        /// </summary>
        /// <param name="menuItemKey">The menu item key</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void removeMenuItem(int menuItemKey, IPromise promise)
        {
            base.removeMenuItem(menuItemKey, promise);
        }

        /// <summary>
        /// Removes the menu item
        /// </summary>
        /// <param name="parentMenuKey">The parent menu key</param>
        /// <param name="position">The position of the menu item to be remove</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void removeMenuItemByPosition(int parentMenuKey, int position, IPromise promise)
        {
            // The position variant of removeMenuItem. The index is taken within the parent at the
            // time of the call.
            base.removeMenuItemByPosition(parentMenuKey, position, promise);
        }

        /// <summary>
        /// Resets the menu
        /// </summary>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void resetMenu(IPromise promise)
        {
            base.resetMenu(promise);
        }

        /// <summary>
        /// Enables the menu item
        /// </summary>
        /// <param name="menuItemKey">The menu item key</param>
        /// <param name="enable">
        /// The value to indicate whether to enable the menu item or not
        /// True - Enable
        /// False - Disable
        /// </param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void enableMenuItem(int menuItemKey, bool enable, IPromise promise)
        {
            base.enableMenuItem(menuItemKey, enable, promise);
        }

        /// <summary>
        /// Checks the menu item
        /// </summary>
        /// <param name="menuItemKey">The menu item key</param>
        /// <param name="state">
        /// The value to indicate where to check the menu item or not 
        /// True - Check
        /// False - Uncheck
        /// </param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void checkMenuItem(int menuItemKey, bool state, IPromise promise)
        {
            base.checkMenuItem(menuItemKey, state, promise);
        }

        /// <summary>
        /// Modifies the menu item
        /// </summary>
        /// <param name="menuItemKey">The menu item key</param>
        /// <param name="details">The menu item details; Name, Key, IconSource
        /// Name - To change the menu item name
        /// Key - To change menu item key
        /// IconSource - To change the menu item icon source
        /// </param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void modifyMenuItem(int menuItemKey, JObject details, IPromise promise)
        {
            // When details change Key, later calls must address the item by the new key.
            base.modifyMenuItem(menuItemKey, details, promise);
        }

        #endregion MenuManager Members

        #region CommandManager Members

        /// <summary>
        /// Sends command internally
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="commandParameter">The command parameter</param>
        /// <param name="promise">The promise</param>
        [ReactMethod]
        public new void sendCommand(string command, JObject commandParameter, IPromise promise)
        {
            // The command name and its JSON parameter are forwarded unchanged; the outcome is
            // reported through the promise.
            base.sendCommand(command, commandParameter, promise);
        }

        #endregion CommandManager Members
    }
}
