// Stand-in for react-native-windows: packages and the device event emitter.
using System.Collections.Generic;
using ReactNative.Bridge;
using ReactNative.UIManager;

namespace ReactNative.Modules.Core
{
    /// <summary>A set of native modules and view managers that a host loads.</summary>
    public interface IReactPackage
    {
        IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext);
        IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext);
    }

    /// <summary>Sends named events to script listeners.</summary>
    public sealed class RCTDeviceEventEmitter : JavaScriptModuleBase
    {
        public void emit(string eventName, object data)
        {
            Invoke(nameof(emit), eventName, data);
        }
    }
}
