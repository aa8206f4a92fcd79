/*
 * Exposes the shell window to JavaScript as a React Native module on top of WindowManagerModule,
 * and sends shell command clicks back to JavaScript as device events. The constructor hooks three
 * shell commands (report an issue, what is new, open account profile), whose CommandInvoked
 * handlers emit named events through RaiseReactEvent. Exported shell methods reach the manager
 * through the ShellWindowManager cast, which is re-read on every access. Branding calls run the
 * branding manager on the thread pool and settle a promise. The window, menu and view methods are
 * re-declared with [ReactMethod] and only forward to the base class.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Modules;
using SeldaNix.AppUI.Shell.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Common.App;
using SeldaNix.Common.App.Branding;
using System.Windows.Media;
using Newtonsoft.Json;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.AppUI.Modules
{
    /// <summary>
    /// React Native module that provides access to Shell Window.
    /// </summary>
    public class ShellUIModule : WindowManagerModule
    {
        /// <summary>
        /// These three strings are the event names JavaScript subscribes to through the device
        /// event emitter, so renaming one silently stops the matching listener from firing.
        /// </summary>
        private const string ReportAnIssueEventName = "reportAnIssueCommandInvoked";

        private const string WhatIsNewEventName = "whatIsNewCommandInvoked";

        private const string OpenAccountProfileEventName = "openAccountProfileCommandInvoked";

        /// <summary>
        /// The as-cast yields null when the base class holds a window manager that does not
        /// implement IShellWindowManager, which is why several methods below use null-conditional
        /// access.
        /// </summary>
        private IShellWindowManager ShellWindowManager => WindowManager as IShellWindowManager;

        private readonly ILogger logger = new LazyLogger<ShellUIModule>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellUIModule"/> class.
        /// </summary>
        /// <param name="reactContext">The react context the module is associated with.</param>
        /// <param name="dependency">The dependency window manager object.</param>
        public ShellUIModule(
            ReactContext reactContext,
            IShellWindowManager dependency)
            : base(reactContext, dependency)
        {
            // Runs inside the constructor, so the base constructor must already have stored the
            // dependency; otherwise ShellWindowManager is null and subscribing throws.
            SubscribeToShellWindowCommands();
        }

        #region WindowManagerModule overrides

        /// <summary>
        /// Shell window module can override an existing module.
        /// </summary>
        public override bool CanOverrideExistingModule => true;

        #endregion

        #region React exported native methods

        /// <summary>
        /// Passing false is forwarded as well; when the manager is not a shell manager the
        /// null-conditional call makes this a silent no-op.
        /// </summary>
        [ReactMethod]
        public void showTitleBarText(bool show)
        {
            ShellWindowManager?.ShowTitleBarText(show);
        }

        [ReactMethod]
        public void setBackgroundType(string type)
        {
            // The type string is passed through unchecked, so any validation or mapping of unknown
            // values is left to the window manager.
            ShellWindowManager?.SetBackgroundByType(type);
        }

        [ReactMethod]
        public async void setCustomBranding(JObject brandingData, IPromise promise)
        {
            // Checked first because every other failure path below reports through the promise;
            // without a promise there is no way to answer the JavaScript caller.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // A missing manager and a missing branding manager are both reported as InvalidWindow,
            // so JavaScript cannot tell them apart by the error code.
            if (ShellWindowManager?.BrandingManager == null)
            {
                promise.Reject(WindowManagerModuleErrorCode.InvalidWindow.ToString(),
                    "Window manager or branding manager are null");
                return;
            }

            // A null payload is rejected as InvalidArgument before any key lookup; missing keys
            // inside a non-null payload are handled by the catch below instead.
            if (brandingData == null)
            {
                promise.Reject(WindowManagerModuleErrorCode.InvalidArgument.ToString(),
                    "Branding data is missing");
                return;
            }
            
            try
            {
                BrandingData branding = null;  
                // If "applyExtendedBranding" is absent, the indexer returns null and ToString
                // throws, which ends in the catch as a Critical rejection. A JSON true turns into
                // "True", and bool.TryParse accepts that case-insensitively; any text that does
                // not parse, such as "yes", selects the simple branch.
                if (bool.TryParse(brandingData["applyExtendedBranding"].ToString(), out bool extended) && extended)
                {
                    // In the extended case, logo.value is not a URL but a JSON string that holds
                    // the five fields of the template below, for example
                    // {"Name":"X","IconUrl":"..."}.
                    var logoData = brandingData["logo"].Value<string>("value");
                    var brandingParams = new
                    {
                        LogoLargeUrl = string.Empty,
                        LogoSmallUrl = string.Empty,
                        Name = string.Empty,
                        IconUrl = string.Empty,
                        TitleLogoUrl = string.Empty
                    };
                    // The anonymous object only supplies the target type for Json.NET. Malformed
                    // JSON in logo.value throws here and is turned into a Critical rejection.
                    var customBranding = JsonConvert.DeserializeAnonymousType(logoData, brandingParams);
                    
                    // The nested initializers such as EnterpriseLogoLarge = { Url = ... } do not
                    // create new logo objects; they set Url on instances that the BrandingData
                    // constructor must already have created, otherwise this throws a
                    // NullReferenceException.
                    branding = new BrandingData
                    {
                        EnterpriseLogoLarge = { Url = customBranding.LogoLargeUrl },
                        EnterpriseLogoSmall = { Url = customBranding.LogoSmallUrl },
                        IconLogo = { Url = customBranding.IconUrl },
                        TitleLogo = { Url = customBranding.TitleLogoUrl },
                        CompanyName = customBranding.Name,
                        IsExtendedBranding = true
                    };
                }
                else
                {
                   // Without extended branding, logo.value is taken directly as the title logo
                   // URL; the other logos and the company name are left as BrandingData creates
                   // them, and IsExtendedBranding is not set.
                   var logoData = brandingData["logo"].Value<string>("value");
                   branding = new BrandingData
                   {
                       TitleLogo = { Url = logoData }
                   };
                }

                // ApplyBranding runs on a thread-pool thread, and ConfigureAwait(false) means the
                // promise is resolved from that pool thread rather than the calling thread. The
                // resolve only happens after branding has been applied.
                await Task.Run(() => ShellWindowManager.BrandingManager.ApplyBranding(branding)).ConfigureAwait(false);
                promise.Resolve(true);
            }
            catch (Exception e)
            {
                // The full exception text goes to the log, and the exception object is also
                // attached to the rejection so JavaScript receives the details.
                logger.Error($"Failed to set custom branding - {e}");
                promise.Reject(WindowManagerModuleErrorCode.Critical.ToString(),
                    "Failed to set custom branding",
                    e);    
            }
        }

        [ReactMethod]
        public async void setDefaultBranding(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Every access here is null-conditional, so a missing manager or branding manager
            // still resolves the promise with true even though nothing was applied. With no catch,
            // the promise is settled only when ApplyDefaultBranding returns without throwing.
            await Task.Run(() => ShellWindowManager?.BrandingManager?.ApplyDefaultBranding()).ConfigureAwait(false);
            promise.Resolve(true);
        }

        [ReactMethod]
        public async void getSmallLogoBrandingData(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Resolves with null when either manager is missing, so JavaScript callers must handle
            // a null result as well as real logo data. The large-logo getter below works the same
            // way.
            var data = await Task.Run(() => ShellWindowManager?.BrandingManager?.GetSmallLogoBrandingData()).ConfigureAwait(false);
            promise.Resolve(data);
        }

        [ReactMethod]
        public async void getLargeLogoBrandingData(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            var data = await Task.Run(() => ShellWindowManager?.BrandingManager?.GetLargeLogoBrandingData()).ConfigureAwait(false);
            promise.Resolve(data);
        }

        /// <summary>
        /// Each command setter from here on dereferences ShellWindowManager without a null check. A
        /// missing manager or command therefore surfaces as an exception that is only logged, and
        /// JavaScript receives no error because these methods have no promise.
        /// </summary>
        [ReactMethod]
        public void setReportAnIssueCommandVisibility(bool isVisible)
        {
            try
            {
                ShellWindowManager.ReportAnIssueCommand.IsVisible = isVisible;
            }
            catch (Exception e)
            {
                logger.Error($"Failed to change the visibility of 'Report an Issue' command - {e}");
            }
        }

        [ReactMethod]
        public void setWhatIsNewCommandVisibility(bool isVisible)
        {
            try
            {
                ShellWindowManager.WhatIsNewCommand.IsVisible = isVisible;
            }
            catch (Exception e)
            {
                logger.Error($"Failed to change the visibility of 'What is New' command - {e}");
            }
        }

        [ReactMethod]
        public void enableWhatIsNewCommand(bool isEnabled)
        {
            try
            {
                ShellWindowManager.WhatIsNewCommand.IsEnabled = isEnabled;
            }
            catch (Exception e)
            {
                logger.Error($"Failed to enable/disable the 'What is New' command - {e}");
            }
        }

        [ReactMethod]
        public void setWhatIsNewHasContent(bool hasContent)
        {
            try
            {
                // The "has content" flag is stored in the command's IsChecked state; nothing else
                // in this module reads it back.
                ShellWindowManager.WhatIsNewCommand.IsChecked = hasContent;
            }
            catch (Exception e)
            {
                logger.Error($"Failed to change the 'What is New' has content flag - {e}");
            }
        }
        
        [ReactMethod]
        public void flashWhatIsNewIcon()
        {
            try
            {
                // Flashing is a one-shot call on the command itself, with no arguments and no
                // result reported to JavaScript.
                ShellWindowManager.WhatIsNewCommand.FlashIcon();   
            }
            catch (Exception e)
            {
                logger.Error($"Failed to flash the what's new icon - {e}");
            }
        }

        [ReactMethod]
        public void setOpenAccountProfileCommandVisibility(bool isVisible)
        {
            try
            {
                ShellWindowManager.OpenAccountProfileCommand.IsVisible = isVisible;
            }
            catch (Exception e)
            {
                logger.Error($"Failed to change the visibility of 'Open Account Profile' command - {e}");
            }
        }

        [ReactMethod]
        public void enableOpenAccountProfileCommand(bool isEnabled)
        {
            try
            {
                ShellWindowManager.OpenAccountProfileCommand.IsEnabled = isEnabled;
            }
            catch (Exception e)
            {
                logger.Error($"Failed to enable/disable the 'Open Account Profile' command - {e}");
            }
        }

        [ReactMethod]
        public void setAccountProfileImage(string uri)
        {
            try
            {
                // The URI string is handed over unchanged; a failure in the command's image
                // handling is only logged here.
                ShellWindowManager.OpenAccountProfileCommand.SetProfileImage(uri);
            }
            catch (Exception e)
            {
                logger.Error($"Failed to set the account profile image - {e}");
            }
        }

        #endregion

        #region IWindow members

        /// <summary>
        /// Every method in this region and the two that follow re-declares a base method with `new`
        /// and the [ReactMethod] attribute on this type, and does no more than forward its
        /// arguments to base.
        /// </summary>
        [ReactMethod]
        public new void getIsLoaded(IPromise promise)
        {
            base.getIsLoaded(promise);
        }

        [ReactMethod]
        public new void getIsActive(IPromise promise)
        {
            base.getIsActive(promise);
        }

        [ReactMethod]
        public new void getWindowState(IPromise promise)
        {
            base.getWindowState(promise);
        }

        [ReactMethod]
        public new void getIsMinimized(IPromise promise)
        {
            base.getIsMinimized(promise);
        }

        [ReactMethod]
        public new void getIsMaximized(IPromise promise)
        {
            base.getIsMaximized(promise);
        }

        [ReactMethod]
        public new void getIsForeground(IPromise promise)
        {
            base.getIsForeground(promise);
        }

        [ReactMethod]
        public new void getIsClosed(IPromise promise)
        {
            base.getIsClosed(promise);
        }

        [ReactMethod]
        public new void getDimensions(IPromise promise)
        {
            base.getDimensions(promise);
        }

        /// <summary>
        /// Width and height reach the base implementation unchecked, so any rules on range or
        /// negative sizes live there.
        /// </summary>
        [ReactMethod]
        public new void setDimensions(int width, int height)
        {
            base.setDimensions(width, height);
        }

        [ReactMethod]
        public new void getLocation(IPromise promise)
        {
            base.getLocation(promise);
        }

        [ReactMethod]
        public new void setLocation(int x, int y)
        {
            base.setLocation(x, y);
        }

        [ReactMethod]
        public new void getBounds(IPromise promise)
        {
            base.getBounds(promise);
        }

        [ReactMethod]
        public new void setBounds(
            int x,
            int y,
            int width,
            int height)
        {
            base.setBounds(x, y, width, height);
        }

        [ReactMethod]
        public new void getBoundingMonitor(IPromise promise)
        {
            base.getBoundingMonitor(promise);
        }

        [ReactMethod]
        public new void getWindowTitle(IPromise promise)
        {
            base.getWindowTitle(promise);
        }

        [ReactMethod]
        public new void setWindowTitle(
            string title,
            bool showSecureIcon)
        {
            // Unlike the base method, this version takes a second argument, showSecureIcon; only
            // the title goes to the base implementation.
            base.setWindowTitle(title);
            // This line has no null check, so a manager that is not a shell manager throws here
            // after the title has already been set by the line above.
            ShellWindowManager.ShowSecureIcon = showSecureIcon;
        }

        [ReactMethod]
        public new void setBackground(Color? brush)
        {
            base.setBackground(brush);
        }

        [ReactMethod]
        public new void setBackgroundBrush(SeldaNix.ReactExtensions.DTOs.MediaBrushSettings mediaBrushSettings)
        {
            base.setBackgroundBrush(mediaBrushSettings);
        }

        [ReactMethod]
        public new void activate()
        {
            base.activate();
        }

        [ReactMethod]
        public new void restore()
        {
            base.restore();
        }

        [ReactMethod]
        public new void minimize()
        {
            base.minimize();
        }

        [ReactMethod]
        public new void maximize()
        {
            base.maximize();
        }

        [ReactMethod]
        public new void bringToFront()
        {
            base.bringToFront();
        }

        [ReactMethod]
        public new void sendToBack()
        {
            base.sendToBack();
        }

        [ReactMethod]
        public new void setIdleTime(int timeInSeconds)
        {
            base.setIdleTime(timeInSeconds);
        }

        #endregion

        #region IMenuController members

        /// <summary>
        /// Menu queries and edits below identify menus and items by integer keys and positions, and
        /// all validation and promise handling is done by the base implementation.
        /// </summary>
        [ReactMethod]
        public new void getHasMenu(IPromise promise)
        {
            base.getHasMenu(promise);
        }

        [ReactMethod]
        public new void getRootMenu(IPromise promise)
        {
            base.getRootMenu(promise);
        }

        [ReactMethod]
        public new void getMenuInfo(IPromise promise)
        {
            base.getMenuInfo(promise);
        }

        [ReactMethod]
        public new void executeContextMenuTest(
            string contextMenuOwnerName,
            IPromise promise)
        {
            base.executeContextMenuTest(contextMenuOwnerName, promise);
        }

        [ReactMethod]
        public new void getMenuItem(
            int parentMenuKey,
            int position,
            IPromise promise)
        {
            base.getMenuItem(parentMenuKey, position, promise);
        }

        [ReactMethod]
        public new void getMenuItemCount(
            int parentMenuKey,
            IPromise promise)
        {
            base.getMenuItemCount(parentMenuKey, promise);
        }

        [ReactMethod]
        public new void getMenuItemInfo(
            int menuItemKey,
            IPromise promise)
        {
            base.getMenuItemInfo(menuItemKey, promise);
        }

        [ReactMethod]
        public new void appendMenuItem(
            int targetMenuKey,
            JObject descriptor,
            IPromise promise)
        {
            base.appendMenuItem(targetMenuKey, descriptor, promise);
        }

        [ReactMethod]
        public new void appendSeparator(
            int targetMenuKey,
            int separatorKey,
            IPromise promise)
        {
            base.appendSeparator(targetMenuKey, separatorKey, promise);
        }

        [ReactMethod]
        public new void insertMenuItem(
            int targetMenuKey,
            int position,
            JObject descriptor,
            IPromise promise)
        {
            base.insertMenuItem(targetMenuKey, position, descriptor, promise);
        }

        [ReactMethod]
        public new void insertMenuItemByKey(
            int targetMenuKey,
            int relativeItemKey,
            JObject descriptor,
            IPromise promise)
        {
            base.insertMenuItemByKey(targetMenuKey, relativeItemKey, descriptor, promise);
        }

        [ReactMethod]
        public new void insertSeparator(
            int targetMenuKey,
            int position,
            int separatorKey,
            IPromise promise)
        {
            base.insertSeparator(targetMenuKey, position, separatorKey, promise);
        }

        [ReactMethod]
        public new void insertSeparatorByKey(
            int targetMenuKey,
            int relativeItemKey,
            int separatorKey,
            IPromise promise)
        {
            base.insertSeparatorByKey(targetMenuKey, relativeItemKey, separatorKey, promise);
        }

        [ReactMethod]
        public new void removeMenuItem(
            int menuItemKey,
            IPromise promise)
        {
            base.removeMenuItem(menuItemKey, promise);
        }

        [ReactMethod]
        public new void removeMenuItemByPosition(
            int parentMenuKey,
            int position,
            IPromise promise)
        {
            base.removeMenuItemByPosition(parentMenuKey, position, promise);
        }

        [ReactMethod]
        public new void resetMenu(IPromise promise)
        {
            base.resetMenu(promise);
        }

        [ReactMethod]
        public new void enableMenuItem(
            int menuItemKey,
            bool enable,
            IPromise promise)
        {
            base.enableMenuItem(menuItemKey, enable, promise);
        }

        [ReactMethod]
        public new void checkMenuItem(
            int menuItemKey,
            bool state,
            IPromise promise)
        {
            base.checkMenuItem(menuItemKey, state, promise);
        }

        [ReactMethod]
        public new void modifyMenuItem(
            int menuItemKey,
            JObject details,
            IPromise promise)
        {
            base.modifyMenuItem(menuItemKey, details, promise);
        }

        #endregion

        #region IViewController members

        /// <summary>
        /// The command name and its JSON parameter are passed through unchanged for the base class
        /// to dispatch.
        /// </summary>
        [ReactMethod]
        public new void sendCommand(
            string command,
            JObject commandParameter,
            IPromise promise)
        {
            base.sendCommand(command, commandParameter, promise);
        }
        #endregion

        #region Private members

        /// <summary>
        /// Subscribe to the Shell Window commands.
        /// </summary>
        private void SubscribeToShellWindowCommands()
        {
            // Removing the handlers first means that calling this method more than once leaves
            // each handler attached only once, because removing a delegate that is not attached
            // has no effect.
            UnsubscribeFromShellWindowCommands();

            // Unlike the unsubscribe step, these lines need the manager and all three commands to
            // be non-null; otherwise a NullReferenceException escapes from the constructor.
            ShellWindowManager.ReportAnIssueCommand.CommandInvoked += OnReportAnIssueCommandInvoked;
            ShellWindowManager.WhatIsNewCommand.CommandInvoked += OnWhatIsNewCommandInvoked;
            ShellWindowManager.OpenAccountProfileCommand.CommandInvoked += OnOpenAccountProfileCommandInvoked;
        }

        /// <summary>
        /// Unsubscribe from the Shell Window commands.
        /// </summary>
        private void UnsubscribeFromShellWindowCommands()
        {
            if (ShellWindowManager == null)
            {
                return;
            }

            // Each command is checked on its own, so a manager missing one command still has its
            // other handlers removed.
            if (ShellWindowManager?.ReportAnIssueCommand != null)
            {
                ShellWindowManager.ReportAnIssueCommand.CommandInvoked -= OnReportAnIssueCommandInvoked;
            }

            if (ShellWindowManager?.WhatIsNewCommand != null)
            {
                ShellWindowManager.WhatIsNewCommand.CommandInvoked -= OnWhatIsNewCommandInvoked;
            }

            if (ShellWindowManager?.OpenAccountProfileCommand != null)
            {
                ShellWindowManager.OpenAccountProfileCommand.CommandInvoked -= OnOpenAccountProfileCommandInvoked;
            }
        }

        /// <summary>
        /// Event handler for <see cref="IShellWindowManager.ReportAnIssueCommand"/>.
        /// </summary>
        /// <param name="sender">Source that raised the event.</param>
        /// <param name="e">Empty args.</param>
        private void OnReportAnIssueCommandInvoked(
            object sender,
            EventArgs e)
        {
            // Each handler ignores sender and arguments and emits an event with null data, so
            // JavaScript learns only which command was invoked.
            RaiseReactEvent(ReportAnIssueEventName, null);
        }

        /// <summary>
        /// Event handler for <see cref="IShellWindowManager.WhatIsNewCommand"/>.
        /// </summary>
        /// <param name="sender">Source that raised the event.</param>
        /// <param name="e">Empty args.</param>
        private void OnWhatIsNewCommandInvoked(
            object sender,
            EventArgs e)
        {
            RaiseReactEvent(WhatIsNewEventName, null);
        }

        /// <summary>
        /// Event handler for <see cref="IShellWindowManager.OpenAccountProfileCommand"/>.
        /// </summary>
        /// <param name="sender">Source that raised the event.</param>
        /// <param name="e">Empty args.</param>
        private void OnOpenAccountProfileCommandInvoked(
            object sender,
            EventArgs e)
        {
            RaiseReactEvent(OpenAccountProfileEventName, null);
        }

        /// <summary>
        /// Raise the react event with given event name and data.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="eventData">Event data.</param>
        private void RaiseReactEvent(string eventName, object eventData)
        {
            // A null, empty or whitespace name is logged and dropped instead of being emitted; the
            // handlers above always pass one of the constant names, so this check only matters for
            // future callers.
            if (string.IsNullOrWhiteSpace(eventName))
            {
                logger.Error("Failed to raise react event - No event name.");
                return;
            }

            // Context is the ReactContext supplied to the constructor; emit hands the name and
            // data to the JavaScript device event emitter, where listeners registered under that
            // name receive them.
            Context.GetJavaScriptModule<RCTDeviceEventEmitter>()
                .emit(eventName, eventData);
        }

        #endregion
    }
}
