// Stand-in for react-native-windows: native modules and their base classes.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ReactNative.Bridge
{
    /// <summary>A native module that script code reaches by <see cref="Name"/>.</summary>
    public interface INativeModule
    {
        string Name { get; }
        bool CanOverrideExistingModule { get; }
        IReadOnlyDictionary<string, object> Constants { get; }
        void Initialize();
        void OnReactInstanceDispose();
    }

    /// <summary>
    /// This stub finds no [ReactMethod] methods, unlike react-native-windows, whose
    /// NativeModuleBase collects them by reflection so script can call them.
    /// </summary>
    public abstract class NativeModuleBase : INativeModule
    {
        public abstract string Name { get; }

        public virtual bool CanOverrideExistingModule => false;

        public virtual IReadOnlyDictionary<string, object> Constants => ModuleConstants?.ToObject<Dictionary<string, object>>() ?? new Dictionary<string, object>();

        public virtual JObject ModuleConstants => null;

        public virtual void Initialize()
        {
        }

        public virtual void OnReactInstanceDispose()
        {
        }
    }

    public abstract class ReactContextNativeModuleBase : NativeModuleBase
    {
        protected ReactContextNativeModuleBase(ReactContext reactContext)
        {
            Context = reactContext;
        }

        public ReactContext Context { get; }
    }
}
