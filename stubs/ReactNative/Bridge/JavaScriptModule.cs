// Stand-in for react-native-windows: script modules. A call is handed to the context's listeners.
using System;

namespace ReactNative.Bridge
{
    public interface IJavaScriptModule
    {
        Action<string, object[]> InvokeHandler { get; set; }
    }

    public abstract class JavaScriptModuleBase : IJavaScriptModule
    {
        public Action<string, object[]> InvokeHandler { get; set; }

        protected void Invoke(string method, params object[] args)
        {
            InvokeHandler?.Invoke(method, args);
        }
    }
}
