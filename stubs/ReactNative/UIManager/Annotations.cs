// Stand-in for react-native-windows: marks view manager setters for React props.
using System;

namespace ReactNative.UIManager.Annotations
{
    /// <summary>Marks a setter <c>(TView view, T value)</c> for the React prop <see cref="Name"/>.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ReactPropAttribute : Attribute
    {
        public ReactPropAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string CustomType { get; set; }
        public bool DefaultBoolean { get; set; }
        public uint DefaultUInt32 { get; set; }
        public int DefaultInt32 { get; set; }
        public double DefaultDouble { get; set; }
    }

    /// <summary>Marks a setter <c>(TView view, int index, T value)</c> for several props; index is the prop's place in <see cref="Names"/>.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ReactPropGroupAttribute : Attribute
    {
        public ReactPropGroupAttribute(params string[] names)
        {
            Names = names;
        }

        public string[] Names { get; }
        public string CustomType { get; set; }
    }
}
