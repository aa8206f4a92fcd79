// Stand-in for react-native-windows: the ReactNative.Collections namespace, which callers import but use nothing from.
namespace ReactNative.Collections
{
    internal static class CollectionsNamespace
    {
    }
}
