using System;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using SeldaNix.ReactExtensions.Interfaces;

namespace SeldaNix.ReactExtensions.Abstract
{
    /// <summary>
    /// The base of the native modules: follows the host's lifecycle (initialize, suspend, resume,
    /// destroy) and destroys the module once, whether the host ends the instance or the context is destroyed.
    /// </summary>
    public abstract class ReactNativeModuleEx : ReactContextNativeModuleBase, IReactNativeModuleEx
    {
        private readonly object lifecycleLocker = new object();

        /// <summary>
        /// Instantiates the module for the given context.
        /// </summary>
        /// <exception cref="InvalidOperationException">if the react context is null</exception>
        protected ReactNativeModuleEx(ReactContext reactContext)
            : base(reactContext ?? throw new InvalidOperationException("A react context is required to create a native module"))
        {
        }

        /// <inheritdoc />
        public bool IsInitialized { get; private set; }

        /// <inheritdoc />
        public bool IsDestroyed { get; private set; }

        /// <summary>
        /// Gets whether the module is running: initialized by the host and not destroyed. Events
        /// sent before that are held back by the modules that check it.
        /// </summary>
        public bool IsStarted => IsInitialized && !IsDestroyed;

        /// <summary>
        /// Called by the host once the module is registered: starts listening to the lifecycle.
        /// </summary>
        public override void Initialize()
        {
            lock (lifecycleLocker)
            {
                if (IsInitialized || IsDestroyed)
                {
                    return;
                }

                Context.AddLifecycleEventListener(this);
                IsInitialized = true;
            }
        }

        /// <summary>
        /// Called when the host resumes.
        /// </summary>
        public virtual void OnResume()
        {
        }

        /// <summary>
        /// Called when the host suspends.
        /// </summary>
        public virtual void OnSuspend()
        {
        }

        /// <summary>
        /// Called when the host's context is destroyed.
        /// </summary>
        public virtual void OnDestroy()
        {
            Destroy();
        }

        /// <summary>
        /// Called when the host ends the React instance.
        /// </summary>
        public override void OnReactInstanceDispose()
        {
            Destroy();
        }

        /// <summary>
        /// Releases what the module holds; runs once.
        /// </summary>
        protected virtual void DestroyModule()
        {
        }

        /// <summary>
        /// Called by the module's package when it is destroyed: destroys the module once.
        /// </summary>
        public void Dispose()
        {
            Destroy();
        }

        /// <summary>
        /// Sends a named event with its data to script listeners.
        /// </summary>
        protected void RaiseEvent(string eventName, object data)
        {
            Context.GetJavaScriptModule<RCTDeviceEventEmitter>().emit(eventName, data);
        }

        private void Destroy()
        {
            lock (lifecycleLocker)
            {
                if (IsDestroyed)
                {
                    return;
                }

                IsDestroyed = true;
            }

            try
            {
                Context.RemoveLifecycleEventListener(this);
                DestroyModule();
            }
            finally
            {
                IsInitialized = false;
            }
        }
    }
}
