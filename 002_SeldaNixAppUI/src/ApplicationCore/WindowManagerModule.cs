/*
 * Exposes an IWindowManager and its menu manager to script. The dependency is cast once in the
 * constructor, and each member routes through one of three helpers. Getters go through Answer,
 * which resolves or rejects a promise. Setters and window actions go through Apply, which returns
 * nothing and only logs failures. Menu calls go through AnswerMenu, where each caller picks the
 * error code a failure is rejected with. If the dependency is not an IWindowManager, every getter
 * and menu call rejects and every setter only logs.
 */
using System;
using System.Windows.Media;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions.DTOs;

namespace SeldaNix.ApplicationCore.Modules
{
    /// <summary>
    /// React module over a window manager: window state, bounds, title, background and menu.
    /// Derived modules export these members to script code with [ReactMethod].
    /// </summary>
    public abstract class WindowManagerModule : ReactNativeModuleEx, IWindowManagerModule
    {
        /// <summary>
        /// Used by Apply and setBackgroundBrush; getters and menu calls report problems through the
        /// promise instead of the log.
        /// </summary>
        private readonly ILogger logger = new LazyLogger<WindowManagerModule>();

        /// <param name="reactContext">The react context the module is associated with.</param>
        /// <param name="dependency">The window manager; an object that is not an <see cref="IWindowManager"/> leaves the module without one.</param>
        protected WindowManagerModule(ReactContext reactContext, object dependency) : base(reactContext)
        {
            // The as cast gives null, not an exception, for a null or wrong-typed dependency, so
            // the module still constructs and the helpers check for null on each call.
            WindowManager = dependency as IWindowManager;
        }

        /// <summary>
        /// Uses the runtime type, so each derived module reports its own class name rather than
        /// WindowManagerModule.
        /// </summary>
        public override string Name => GetType().Name;

        /// <summary>
        /// Get-only, so the manager chosen at construction stays for the module's lifetime.
        /// </summary>
        protected IWindowManager WindowManager { get; }

        #region Window members

        public void getIsLoaded(IPromise promise) => Answer(promise, m => m.IsLoaded);

        public void getIsActive(IPromise promise) => Answer(promise, m => m.IsActive);

        /// <summary>
        /// Resolves the enum member's name, for example "Maximized", not its numeric value.
        /// </summary>
        public void getWindowState(IPromise promise) => Answer(promise, m => m.WindowState.ToString());

        public void getIsMinimized(IPromise promise) => Answer(promise, m => m.WindowState == System.Windows.WindowState.Minimized);

        public void getIsMaximized(IPromise promise) => Answer(promise, m => m.WindowState == System.Windows.WindowState.Maximized);

        public void getIsForeground(IPromise promise) => Answer(promise, m => m.IsForeground);

        public void getIsClosed(IPromise promise) => Answer(promise, m => m.IsClosed);

        public void getDimensions(IPromise promise) => Answer(promise, m =>
        {
            var size = m.Dimensions;
            // Resolves an object shaped {"width": w, "height": h}, with the same field names
            // setDimensions takes as arguments.
            return new JObject { ["width"] = size.Width, ["height"] = size.Height };
        });

        /// <summary>
        /// The WPF Size constructor throws on a negative width or height; Apply catches that and
        /// logs it, so script sees no error.
        /// </summary>
        public void setDimensions(int width, int height) => Apply(m => m.Dimensions = new System.Windows.Size(width, height));

        public void getLocation(IPromise promise) => Answer(promise, m =>
        {
            var location = m.Location;
            return new JObject { ["x"] = location.X, ["y"] = location.Y };
        });

        public void setLocation(int x, int y) => Apply(m => m.Location = new System.Windows.Point(x, y));

        /// <summary>
        /// Resolves {x, y, width, height} through ToJson, the same shape setBounds takes.
        /// </summary>
        public void getBounds(IPromise promise) => Answer(promise, m => ToJson(m.Bounds));

        /// <summary>
        /// As with setDimensions, a negative width or height makes the Rect constructor throw, and
        /// the error is only logged.
        /// </summary>
        public void setBounds(int x, int y, int width, int height) => Apply(m => m.Bounds = new System.Windows.Rect(x, y, width, height));

        public void getBoundingMonitor(IPromise promise) => Answer(promise, m => ToJson(m.BoundingMonitor));

        public void getWindowTitle(IPromise promise) => Answer(promise, m => m.Title);

        public void setWindowTitle(string title) => Apply(m => m.Title = title);

        /// <summary>
        /// A null colour clears the background; otherwise each call builds a new SolidColorBrush.
        /// </summary>
        public void setBackground(Color? brush) => Apply(m => m.Background = brush.HasValue ? new SolidColorBrush(brush.Value) : null);

        public void setBackgroundBrush(MediaBrushSettings mediaBrushSettings)
        {
            // The settings carry no brush description; the background is left as it is.
            logger.Trace("Background brush settings received");
        }

        public void activate() => Apply(m => m.Activate());

        public void restore() => Apply(m => m.Restore());

        public void minimize() => Apply(m => m.Minimize());

        public void maximize() => Apply(m => m.Maximize());

        public void bringToFront() => Apply(m => m.BringToFront());

        public void sendToBack() => Apply(m => m.SendToBack());

        /// <summary>
        /// The seconds value is passed through unchanged, with no range check here.
        /// </summary>
        public void setIdleTime(int timeInSeconds) => Apply(m => m.IdleTime = timeInSeconds);

        #endregion

        #region Menu members

        /// <summary>
        /// Resolves false when the window manager has no menu manager. Answer rejects first if the
        /// window manager itself is missing.
        /// </summary>
        public void getHasMenu(IPromise promise) => Answer(promise, m => m.MenuManager != null);

        /// <summary>
        /// Resolves the root key's raw Value, the integer that later menu calls take back as
        /// parentMenuKey or targetMenuKey.
        /// </summary>
        public void getRootMenu(IPromise promise) => AnswerMenu(promise, WindowManagerModuleErrorCode.RootMenuNotFound, menu => menu.GetRootMenuKey().Value);

        public void getMenuInfo(IPromise promise) => AnswerMenu(promise, WindowManagerModuleErrorCode.GetMenuInfoError, menu => JObject.FromObject(menu.MenuInfo));

        public void executeContextMenuTest(string contextMenuOwnerName, IPromise promise) => AnswerMenu(promise, WindowManagerModuleErrorCode.GetMenuInfoError, menu => menu.ItemCount);

        /// <summary>
        /// Script keys are wrapped back into MenuItemKey. An unknown key or bad position surfaces
        /// as a thrown exception, which is rejected with MenuItemNotFound.
        /// </summary>
        public void getMenuItem(int parentMenuKey, int position, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.MenuItemNotFound, menu => menu.GetMenuItemKey(new MenuItemKey(parentMenuKey), position).Value);

        public void getMenuItemCount(int parentMenuKey, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.MenuItemNotFound, menu => menu.GetMenuItemCount(new MenuItemKey(parentMenuKey)));

        public void getMenuItemInfo(int menuItemKey, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.MenuItemNotFound, menu => JObject.FromObject(menu.GetMenuItemInfo(new MenuItemKey(menuItemKey))));

        /// <summary>
        /// A null descriptor throws inside the lambda, so it is rejected with
        /// AppendMenuElementError rather than escaping the bridge call.
        /// </summary>
        public void appendMenuItem(int targetMenuKey, JObject descriptor, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.AppendMenuElementError, menu => menu.AppendMenuItem(new MenuItemKey(targetMenuKey), descriptor.ToObject<MenuItemDescriptor>()));

        public void appendSeparator(int targetMenuKey, int separatorKey, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.AppendMenuElementError, menu => menu.AppendSeparator(new MenuItemKey(targetMenuKey), new MenuItemKey(separatorKey)));

        public void insertMenuItem(int targetMenuKey, int position, JObject descriptor, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.InsertMenuElementError, menu => menu.InsertMenuItem(new MenuItemKey(targetMenuKey), position, descriptor.ToObject<MenuItemDescriptor>()));

        public void insertMenuItemByKey(int targetMenuKey, int relativeItemKey, JObject descriptor, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.InsertMenuElementError, menu => menu.InsertMenuItem(new MenuItemKey(targetMenuKey), new MenuItemKey(relativeItemKey), descriptor.ToObject<MenuItemDescriptor>()));

        public void insertSeparator(int targetMenuKey, int position, int separatorKey, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.InsertMenuElementError, menu => menu.InsertSeparator(new MenuItemKey(targetMenuKey), position, new MenuItemKey(separatorKey)));

        public void insertSeparatorByKey(int targetMenuKey, int relativeItemKey, int separatorKey, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.InsertMenuElementError, menu => menu.InsertSeparator(new MenuItemKey(targetMenuKey), new MenuItemKey(relativeItemKey), new MenuItemKey(separatorKey)));

        public void removeMenuItem(int menuItemKey, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.RemoveMenuElementError, menu => menu.RemoveMenuItem(new MenuItemKey(menuItemKey)));

        public void removeMenuItemByPosition(int parentMenuKey, int position, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.RemoveMenuElementError, menu => menu.RemoveMenuItem(new MenuItemKey(parentMenuKey), position));

        /// <summary>
        /// ResetMenu returns nothing, so the lambda returns true to give the promise a value to
        /// resolve with.
        /// </summary>
        public void resetMenu(IPromise promise) => AnswerMenu(promise, WindowManagerModuleErrorCode.ResetMenuError, menu =>
        {
            menu.ResetMenu();
            return true;
        });

        public void enableMenuItem(int menuItemKey, bool enable, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.SetMenuStateError, menu => menu.EnableMenuItem(new MenuItemKey(menuItemKey), enable));

        public void checkMenuItem(int menuItemKey, bool state, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.SetMenuStateError, menu => menu.CheckMenuItem(new MenuItemKey(menuItemKey), state));

        public void modifyMenuItem(int menuItemKey, JObject details, IPromise promise) =>
            AnswerMenu(promise, WindowManagerModuleErrorCode.SetMenuStateError, menu => menu.ModifyMenuItem(new MenuItemKey(menuItemKey), details.ToObject<MenuItemInfo>()));

        #endregion

        #region View controller members

        /// <summary>
        /// Commands are handled by derived modules; the base knows none and rejects them.
        /// </summary>
        public virtual void sendCommand(string command, JObject commandParameter, IPromise promise)
        {
            // Derived overrides handle their own commands; anything that reaches the base is
            // rejected with InputError and the command name in the message.
            promise?.Reject(WindowManagerModuleErrorCode.InputError.ToString(), $"Unknown command '{command}'");
        }

        #endregion

        #region Private members

        /// <summary>
        /// Field names match the x, y, width and height arguments of setBounds and setLocation.
        /// </summary>
        private static JObject ToJson(System.Windows.Rect rect)
        {
            return new JObject { ["x"] = rect.X, ["y"] = rect.Y, ["width"] = rect.Width, ["height"] = rect.Height };
        }

        /// <summary>
        /// Fire-and-forget path: a missing manager or a thrown exception is logged, and the caller
        /// gets no result.
        /// </summary>
        private void Apply(Action<IWindowManager> action)
        {
            if (WindowManager == null)
            {
                logger.Error("No window manager");
                return;
            }

            try
            {
                action(WindowManager);
            }
            catch (Exception e)
            {
                logger.Error($"Window operation failed - {e}");
            }
        }

        /// <summary>
        /// Without a manager it rejects with NullWindowManager. Otherwise it resolves the query's
        /// result, and any exception from the query becomes an InputError rejection.
        /// </summary>
        private void Answer(IPromise promise, Func<IWindowManager, object> query)
        {
            if (WindowManager == null)
            {
                promise?.Reject(WindowManagerModuleErrorCode.NullWindowManager.ToString(), "No window manager");
                return;
            }

            try
            {
                // With a null promise the ?. skips the whole call, argument included, so the query
                // does not run at all.
                promise?.Resolve(query(WindowManager));
            }
            catch (Exception e)
            {
                // The exception is passed along with its message, so the rejection keeps the
                // original error.
                promise?.Reject(WindowManagerModuleErrorCode.InputError.ToString(), e.Message, e);
            }
        }

        private void AnswerMenu(IPromise promise, WindowManagerModuleErrorCode errorCode, Func<IMenuManager, object> query)
        {
            // The ?. makes a missing window manager and a missing menu manager take the same
            // branch, and both reject with NullWindowManager.
            var menu = WindowManager?.MenuManager;
            if (menu == null)
            {
                promise?.Reject(WindowManagerModuleErrorCode.NullWindowManager.ToString(), "No menu");
                return;
            }

            try
            {
                promise?.Resolve(query(menu));
            }
            catch (Exception e)
            {
                // The code comes from the caller; removeMenuItem, for example, rejects with
                // RemoveMenuElementError.
                promise?.Reject(errorCode.ToString(), e.Message, e);
            }
        }

        #endregion
    }
}
