// Stand-in for react-native-windows: lifecycle notifications a ReactContext hands to its listeners.
namespace ReactNative.Bridge
{
    public interface ILifecycleEventListener
    {
        void OnSuspend();
        void OnResume();
        void OnDestroy();
    }
}
