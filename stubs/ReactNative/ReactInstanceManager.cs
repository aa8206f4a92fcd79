// Stand-in for react-native-windows: the host's instance manager. There is no script engine: it builds
// the ReactContext from the packages and calls a native module's [ReactMethod] by name, as the bridge would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;

namespace ReactNative
{
    public class ReactInstanceManager
    {
        private readonly IReadOnlyList<IReactPackage> packages;

        public ReactInstanceManager(IEnumerable<IReactPackage> packages)
        {
            this.packages = (packages ?? Enumerable.Empty<IReactPackage>()).ToList();
        }

        /// <summary>The context built by <see cref="CreateReactContext"/>; null before.</summary>
        public ReactContext CurrentReactContext { get; private set; }

        /// <summary>Registers every package's native modules, then the UI manager with their view managers, then initializes the modules.</summary>
        public ReactContext CreateReactContext()
        {
            var context = new ReactContext();
            var viewManagers = new List<IViewManager>();
            foreach (var package in packages)
            {
                foreach (var module in package.CreateNativeModules(context) ?? new List<INativeModule>())
                {
                    context.RegisterNativeModule(module);
                }
                viewManagers.AddRange(package.CreateViewManagers(context) ?? new List<IViewManager>());
            }
            context.RegisterNativeModule(new UIManagerModule(context, viewManagers));
            foreach (var module in context.NativeModules)
            {
                module.Initialize();
            }
            CurrentReactContext = context;
            return context;
        }

        /// <summary>
        /// Calls the module's React method by name. JSON arguments fill the parameters in order; an
        /// <see cref="IPromise"/> parameter gets the returned promise (null when the method takes none).
        /// </summary>
        public Promise Invoke(string moduleName, string methodName, JArray args)
        {
            var context = CurrentReactContext ?? throw new InvalidOperationException("No React context was created.");
            var module = context.NativeModules.FirstOrDefault(m => m.Name == moduleName)
                ?? throw new ArgumentException($"No native module named '{moduleName}'.", nameof(moduleName));
            var method = module.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.IsDefined(typeof(ReactMethodAttribute), true))
                ?? throw new ArgumentException($"'{moduleName}' has no React method '{methodName}'.", nameof(methodName));

            Promise promise = null;
            var parameters = method.GetParameters();
            var values = new object[parameters.Length];
            var next = 0;
            for (var i = 0; i < parameters.Length; i++)
            {
                var type = parameters[i].ParameterType;
                if (type == typeof(IPromise))
                {
                    values[i] = promise = new Promise();
                }
                else
                {
                    var token = args != null && next < args.Count ? args[next] : null;
                    next++;
                    values[i] = token == null || token.Type == JTokenType.Null
                        ? (type.IsValueType ? Activator.CreateInstance(type) : null)
                        : token.ToObject(type);
                }
            }

            try
            {
                method.Invoke(module, values);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw ex.InnerException;
            }
            return promise;
        }

        public void OnResume() => CurrentReactContext?.OnResume();

        public void OnSuspend() => CurrentReactContext?.OnSuspend();

        public void OnDestroy()
        {
            CurrentReactContext?.OnDestroy();
            CurrentReactContext = null;
        }
    }
}
