// Stand-in for react-native-windows: the WPF element that React content is rendered into. With no
// renderer, it only remembers the component it was started with.
using System.Windows.Controls;

namespace ReactNative
{
    public class ReactRootView : Canvas
    {
        public string JavaScriptModuleName { get; private set; }

        public ReactInstanceManager ReactInstanceManager { get; private set; }

        public void StartReactApplication(ReactInstanceManager reactInstanceManager, string moduleName)
        {
            ReactInstanceManager = reactInstanceManager;
            JavaScriptModuleName = moduleName;
        }
    }
}
