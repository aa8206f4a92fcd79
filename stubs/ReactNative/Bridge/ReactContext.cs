// Stand-in for react-native-windows: the context a host hands to packages and modules. No script engine:
// calls to script modules (event emitters) are handed to whoever listens to JavaScriptModuleInvoked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReactNative.Bridge
{
    /// <summary>What a native module sent to a script module: module, method and arguments.</summary>
    public class JavaScriptModuleInvokedEventArgs : EventArgs
    {
        public JavaScriptModuleInvokedEventArgs(string moduleName, string method, object[] arguments)
        {
            ModuleName = moduleName;
            Method = method;
            Arguments = arguments;
        }

        public string ModuleName { get; }
        public string Method { get; }
        public object[] Arguments { get; }
    }

    public class ReactContext
    {
        /// <summary>State shared by a context and the themed contexts made from it.</summary>
        private sealed class Shared
        {
            public readonly List<INativeModule> NativeModules = new List<INativeModule>();
            public readonly List<ILifecycleEventListener> Listeners = new List<ILifecycleEventListener>();
            public readonly Dictionary<Type, IJavaScriptModule> JavaScriptModules = new Dictionary<Type, IJavaScriptModule>();
            public EventHandler<JavaScriptModuleInvokedEventArgs> Invoked;
        }

        private readonly Shared shared;

        public ReactContext()
        {
            shared = new Shared();
        }

        protected ReactContext(ReactContext baseContext)
        {
            shared = (baseContext ?? throw new ArgumentNullException(nameof(baseContext))).shared;
        }

        /// <summary>Raised for every call a native module makes on a script module.</summary>
        public event EventHandler<JavaScriptModuleInvokedEventArgs> JavaScriptModuleInvoked
        {
            add { lock (shared) shared.Invoked += value; }
            remove { lock (shared) shared.Invoked -= value; }
        }

        public bool HasActiveReactInstance { get; private set; }

        public IReadOnlyList<INativeModule> NativeModules
        {
            get { lock (shared) return shared.NativeModules.ToList(); }
        }

        /// <summary>Host side: registers a module; one with the same name is replaced only if it may be overridden.</summary>
        public void RegisterNativeModule(INativeModule module)
        {
            if (module == null) throw new ArgumentNullException(nameof(module));
            lock (shared)
            {
                var index = shared.NativeModules.FindIndex(m => m.Name == module.Name);
                if (index < 0)
                {
                    shared.NativeModules.Add(module);
                }
                else if (module.CanOverrideExistingModule)
                {
                    shared.NativeModules[index] = module;
                }
                else
                {
                    throw new InvalidOperationException($"Native module '{module.Name}' is already registered.");
                }
                // This stub marks the context as having an active React instance as soon as any
                // module is registered; in react-native-windows, HasActiveReactInstance is true
                // only while a React instance is attached and not disposed.
                HasActiveReactInstance = true;
            }
        }

        public T GetNativeModule<T>() where T : INativeModule
        {
            lock (shared)
            {
                var module = shared.NativeModules.OfType<T>().FirstOrDefault();
                if (module == null)
                {
                    throw new InvalidOperationException($"Native module '{typeof(T).Name}' is not registered.");
                }
                return module;
            }
        }

        public T GetJavaScriptModule<T>() where T : IJavaScriptModule, new()
        {
            lock (shared)
            {
                if (!shared.JavaScriptModules.TryGetValue(typeof(T), out var module))
                {
                    module = new T();
                    // The stub gives each script module's calls straight to the
                    // JavaScriptModuleInvoked listeners, on the caller's thread. In
                    // react-native-windows, these calls go through the React instance to the
                    // script engine.
                    module.InvokeHandler = (method, args) =>
                        shared.Invoked?.Invoke(this, new JavaScriptModuleInvokedEventArgs(typeof(T).Name, method, args));
                    shared.JavaScriptModules.Add(typeof(T), module);
                }
                return (T)module;
            }
        }

        public void AddLifecycleEventListener(ILifecycleEventListener listener)
        {
            lock (shared) shared.Listeners.Add(listener);
        }

        public void RemoveLifecycleEventListener(ILifecycleEventListener listener)
        {
            lock (shared) shared.Listeners.Remove(listener);
        }

        public void OnResume() => ForEachListener(l => l.OnResume());

        public void OnSuspend() => ForEachListener(l => l.OnSuspend());

        /// <summary>Host side: tells listeners, then disposes every module.</summary>
        public void OnDestroy()
        {
            ForEachListener(l => l.OnDestroy());
            foreach (var module in NativeModules)
            {
                module.OnReactInstanceDispose();
            }
            lock (shared)
            {
                shared.NativeModules.Clear();
                HasActiveReactInstance = false;
            }
        }

        private void ForEachListener(Action<ILifecycleEventListener> action)
        {
            ILifecycleEventListener[] listeners;
            lock (shared) listeners = shared.Listeners.ToArray();
            foreach (var listener in listeners)
            {
                action(listener);
            }
        }
    }
}
