// Stand-in for react-native-windows: marks a native module method that script code may call by name.
using System;

namespace ReactNative.Bridge
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ReactMethodAttribute : Attribute
    {
        public bool IsBlockingSynchronousMethod { get; set; }
    }
}
