using System;
using System.Collections.Generic;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;

namespace SeldaNix.ReactExtensions.Abstract
{
    /// <summary>
    /// The base of a package that keeps the context it was created with and destroys its native
    /// modules when it is disposed.
    /// </summary>
    public abstract class ReactNativePackageEx : IReactPackage, IDisposable
    {
        /// <summary>
        /// Gets the context the host handed to the package; null until the modules are created.
        /// </summary>
        public ReactContext Context { get; private set; }

        /// <inheritdoc />
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext));
            return CreateNativeModules();
        }

        /// <inheritdoc />
        public virtual IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            return new List<IViewManager>(0);
        }

        /// <summary>
        /// Destroys the native modules.
        /// </summary>
        public void Dispose()
        {
            DestroyNativeModules();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Creates the native modules, with <see cref="Context"/> set.
        /// </summary>
        protected abstract IReadOnlyList<INativeModule> CreateNativeModules();

        /// <summary>
        /// Destroys the native modules.
        /// </summary>
        protected virtual void DestroyNativeModules()
        {
        }
    }
}
