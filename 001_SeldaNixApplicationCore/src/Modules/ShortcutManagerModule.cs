namespace SeldaNix.ApplicationCore.Modules
{
    using System;
    using System.Collections.Generic;
    using SeldaNix.ApplicationCore.DTOs;
    using SeldaNix.ApplicationCore.Events;
    using SeldaNix.ApplicationCore.Interfaces;
    using SeldaNix.ApplicationCore.Managers;
    using SeldaNix.ReactExtensions.Abstract;
    using Newtonsoft.Json.Linq;
    using ReactNative.Bridge;
    using ReactNative.Modules.Core;

    /// <summary>
    /// The ShortcutManagerModule handles REACT calls to the ShortcutManager
    /// </summary>
    public class ShortcutManagerModule : ReactNativeModuleEx, IShortcutManagerModule
    {
        /// <summary>
        /// The event that fires when a shortcut has been triggered
        /// </summary>
        private const string EventName = "shortcutManagerOnKeyBindingInvoked";

        /// <summary>
        /// This is null after DestroyModule, so setInputBindings would then throw a
        /// NullReferenceException outside its ArgumentException catch.
        /// </summary>
        private IShortcutManager shortcutManager;
        private bool shouldDisposeDependency = false;

        /// <summary>
        /// Gets or sets the shortcut manager (if no object is specified, a default object will be created).
        /// </summary>
        public IShortcutManager ShortcutManager
        {
            get => shortcutManager;
            set => SetShortcutManager(value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShortcutManagerModule"/> class.
        /// </summary>
        /// <param name="reactContext">Context for the react javascript bridge</param>
        public ShortcutManagerModule(ReactContext reactContext)
            : base(reactContext)
        {
            this.shortcutManager = new ShortcutManager();
            this.shouldDisposeDependency = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShortcutManagerModule"/> class.
        /// </summary>
        /// <param name="reactContext">Context for the react javascript bridge</param>
        /// <param name="dependency">Instance of the shortcut manager</param>
        public ShortcutManagerModule(ReactContext reactContext, IShortcutManager dependency)
            : base(reactContext)
        {
            if (dependency == null)
            {
                throw new System.ArgumentNullException(nameof(dependency), "Failed to create shortcut manager module");
            }

            this.shortcutManager = dependency;
        }

        /// <summary>
        /// Gets the name of the module
        /// </summary>
        public override string Name => "ShortcutManagerNativeComponent";

        /// <summary>
        /// Event raised when the module is resumed from being suspended (OnSuspend).
        /// Will fire after the module is initialized when the app is either setup for React Debugging or is in development.
        /// </summary>
        public override void OnResume()
        {
            // The emitters are removed before they are added, so repeated resumes never attach the
            // handler twice.
            this.AddEventEmitters();
            base.OnResume();
        }

        /// <summary>
        /// Event raised when the module is suspended (OnDestroy).
        /// This is raised AFTER OnDestroy, which is designed to react to changes in the
        /// underlying bridge.
        ///
        /// This is only emitted ONCE and only when not in react debug or in 'dev mode'.
        /// </summary>
        public override void OnSuspend()
        {
            this.RemoveEventEmitters();
            // Suspending drops every binding, and JavaScript must call setInputBindings again
            // after it resumes.
            this.shortcutManager?.ClearBindings();
            base.OnSuspend();
        }

        /// <summary>
        /// Actually destroys the module. This is raised when the javascript context has been
        /// destroyed. This can happen when the react debugger has been closed, or the app
        /// is closing.
        /// This can happen multiple times over the lifecyle of the app, so make sure
        /// that this method is idempotent.
        /// </summary>
        protected override void DestroyModule()
        {
            // Every step here tolerates a null manager, so calling this again after the manager is
            // cleared is harmless.
            this.RemoveEventEmitters();
            this.shortcutManager?.ClearBindings();

            // Only a concrete ShortcutManager that this module created is disposed; an injected
            // one is left to its owner.
            if (this.shouldDisposeDependency && this.shortcutManager != null)
            {
                (this.shortcutManager as ShortcutManager)?.Dispose();
            }

            this.shortcutManager = null;

            base.DestroyModule();
        }

        /// <summary>
        /// Sets the shortcut bindings
        /// </summary>
        /// <param name="bindings">List of shortcuts, these shortcuts will be added to the current set of shortcuts</param>
        /// <param name="promise">Promise object</param>
        [ReactMethod]
        public void setInputBindings(JArray bindings, IPromise promise)
        {
            if (bindings == null)
            {
                throw new ArgumentNullException(nameof(bindings));
            }
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            // Every entry is converted before any of them is added, so a conversion failure adds
            // none of the bindings. Only an ArgumentException rejects the promise; any other
            // exception escapes to the bridge.
            List<Shortcut> shortcuts = new List<Shortcut>();
            try
            {
                // Entries that are not JSON objects are skipped without any error.
                foreach (JObject shortcut in bindings.Children<JObject>())
                {
                    Shortcut shortcutToAdd = shortcut.ToObject<Shortcut>();
                    shortcuts.Add(shortcutToAdd);
                }

                this.shortcutManager.AddBindings(shortcuts.ToArray());
                promise.Resolve(true);
            }
            catch (ArgumentException argumentException)
            {
                promise.Reject(argumentException);
            }
        }

        /// <summary>
        /// Add event emitters
        /// </summary>
        private void AddEventEmitters()
        {
            this.RemoveEventEmitters();
            this.shortcutManager.KeyCombinationPressed += ShortcutManagerKeyCombinationPressed;
        }

        /// <summary>
        /// Remove event emitters
        /// </summary>
        private void RemoveEventEmitters()
        {
            if (this.shortcutManager == null)
            {
                return;
            }

            this.shortcutManager.KeyCombinationPressed -= ShortcutManagerKeyCombinationPressed;
        }

        /// <summary>
        /// Emit an event if a key combination has been pressed.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="args">Event data</param>
        private void ShortcutManagerKeyCombinationPressed(object sender, ShortcutEventArgs args)
        {
            // Only the command string goes to JavaScript; the other data in the event args is not
            // sent.
            this.Context.GetJavaScriptModule<RCTDeviceEventEmitter>()
                    .emit(EventName, args.Command);
        }

        /// <summary>
        /// Private method to set the shortcut manager dependency
        /// </summary>
        /// <param name="dependency">Shortcut manager dependency</param>
        private void SetShortcutManager(IShortcutManager dependency)
        {
            if (dependency == null)
            {
                throw new ArgumentNullException(nameof(dependency), "Failed to set shortcut manager dependency");
            }

            if (this.IsDestroyed)
            {
                throw new InvalidOperationException("Dependency cannot be set after the module has been destroyed");
            }

            if (this.IsInitialized)
            {
                throw new InvalidOperationException("Dependency cannot be set once the module is initialized");
            }

            // Unlike the upload module, this setter takes no lock.
            this.shortcutManager = dependency;
            this.shouldDisposeDependency = false;
        }
    }
}
