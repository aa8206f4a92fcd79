// Stand-in for react-native-windows: view managers. A manager creates its views, and applies React props
// to them through its [ReactProp]/[ReactPropGroup] setters, found by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Newtonsoft.Json.Linq;
using ReactNative.UIManager.Annotations;

namespace ReactNative.UIManager
{
    public interface IViewManager
    {
        string Name { get; }
        IReadOnlyDictionary<string, object> ExportedViewConstants { get; }
        IReadOnlyDictionary<string, object> ExportedCustomDirectEventTypeConstants { get; }
        DependencyObject CreateView(ThemedReactContext reactContext);
        void UpdateProperties(DependencyObject view, JObject props);
        void ReceiveCommand(DependencyObject view, int commandId, JArray args);
        void OnDropViewInstance(ThemedReactContext reactContext, DependencyObject view);
    }

    /// <summary>
    /// In this stub, a manager takes only the view type. In react-native-windows, a view manager
    /// also names a shadow node type for layout, and no shadow node is created here.
    /// </summary>
    public abstract class ViewManager<TView> : IViewManager where TView : DependencyObject
    {
        private Dictionary<string, Action<TView, JToken>> setters;

        public abstract string Name { get; }

        public virtual IReadOnlyDictionary<string, object> ExportedViewConstants => null;

        public virtual IReadOnlyDictionary<string, object> ExportedCustomDirectEventTypeConstants => CustomDirectEventTypeConstants?.ToObject<Dictionary<string, object>>();

        public virtual JObject CustomDirectEventTypeConstants => null;

        protected abstract TView CreateViewInstance(ThemedReactContext reactContext);

        protected virtual void AddEventEmitters(ThemedReactContext reactContext, TView view)
        {
        }

        public virtual void OnDropViewInstance(ThemedReactContext reactContext, TView view)
        {
        }

        public virtual void ReceiveCommand(TView view, int commandId, JArray args)
        {
        }

        /// <summary>Shadow props: kept by no view here; managers whose views draw shadows override them.</summary>
        [ReactProp("shadowColor", CustomType = "Color")]
        public virtual void SetShadowColor(TView view, uint? color)
        {
        }

        [ReactProp("shadowOffset")]
        public virtual void SetShadowOffset(TView view, JObject offset)
        {
        }

        [ReactProp("shadowOpacity")]
        public virtual void SetShadowOpacity(TView view, double opacity)
        {
        }

        [ReactProp("shadowRadius")]
        public virtual void SetShadowRadius(TView view, double radius)
        {
        }

        public DependencyObject CreateView(ThemedReactContext reactContext)
        {
            var view = CreateViewInstance(reactContext);
            view.SetReactContext(reactContext);
            AddEventEmitters(reactContext, view);
            return view;
        }

        /// <summary>Calls the setter of each prop this manager knows; others are left alone.</summary>
        public void UpdateProperties(TView view, JObject props)
        {
            if (setters == null)
            {
                setters = FindSetters();
            }

            foreach (var prop in props.Properties())
            {
                if (setters.TryGetValue(prop.Name, out var setter))
                {
                    setter(view, prop.Value);
                }
            }
        }

        void IViewManager.UpdateProperties(DependencyObject view, JObject props) => UpdateProperties((TView)view, props);

        void IViewManager.ReceiveCommand(DependencyObject view, int commandId, JArray args) => ReceiveCommand((TView)view, commandId, args);

        void IViewManager.OnDropViewInstance(ThemedReactContext reactContext, DependencyObject view) => OnDropViewInstance(reactContext, (TView)view);

        private Dictionary<string, Action<TView, JToken>> FindSetters()
        {
            var result = new Dictionary<string, Action<TView, JToken>>();
            foreach (var method in GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                var prop = (ReactPropAttribute)Attribute.GetCustomAttribute(method, typeof(ReactPropAttribute), true);
                var group = (ReactPropGroupAttribute)Attribute.GetCustomAttribute(method, typeof(ReactPropGroupAttribute), true);
                var parameters = method.GetParameters();
                if (prop != null && parameters.Length == 2)
                {
                    var type = parameters[1].ParameterType;
                    result[prop.Name] = (view, value) => method.Invoke(this, new[] { view, Convert(value, type, prop) });
                }
                else if (group != null && parameters.Length == 3)
                {
                    var type = parameters[2].ParameterType;
                    for (var i = 0; i < group.Names.Length; i++)
                    {
                        var index = i;
                        result[group.Names[i]] = (view, value) => method.Invoke(this, new[] { view, index, Convert(value, type, null) });
                    }
                }
            }
            return result;
        }

        /// <summary>Reads a prop value as the setter's type; a null value gives the attribute's default.</summary>
        private static object Convert(JToken value, Type type, ReactPropAttribute prop)
        {
            if (value == null || value.Type == JTokenType.Null)
            {
                if (!type.IsValueType || Nullable.GetUnderlyingType(type) != null) return null;
                if (type == typeof(bool)) return prop?.DefaultBoolean ?? false;
                if (type == typeof(uint)) return prop?.DefaultUInt32 ?? 0u;
                if (type == typeof(int)) return prop?.DefaultInt32 ?? 0;
                if (type == typeof(double)) return prop?.DefaultDouble ?? 0.0;
                return Activator.CreateInstance(type);
            }
            return value.ToObject(type);
        }
    }

    /// <summary>A manager whose views hold no React children.</summary>
    public abstract class SimpleViewManager<TView> : ViewManager<TView> where TView : DependencyObject
    {
    }

    /// <summary>A manager whose views hold React children.</summary>
    public abstract class ViewParentManager<TView> : ViewManager<TView> where TView : DependencyObject
    {
        public abstract void AddView(TView parent, DependencyObject child, int index);
        public abstract DependencyObject GetChildAt(TView parent, int index);
        public abstract int GetChildCount(TView parent);
        public abstract void RemoveAllChildren(TView parent);
        public abstract void RemoveChildAt(TView parent, int index);
    }
}
