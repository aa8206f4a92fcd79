// Stand-in for react-native-windows: the context handed to view managers; shares its base context's modules.
using ReactNative.Bridge;

namespace ReactNative.UIManager
{
    public class ThemedReactContext : ReactContext
    {
        public ThemedReactContext(ReactContext reactContext) : base(reactContext)
        {
        }
    }
}
