// Stand-in for react-native-windows: the React tag and context kept for each view.
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace ReactNative.UIManager
{
    public static class DependencyObjectExtensions
    {
        private sealed class ViewData
        {
            public int? Tag;
            public ThemedReactContext Context;
        }

        private static readonly ConditionalWeakTable<DependencyObject, ViewData> data = new ConditionalWeakTable<DependencyObject, ViewData>();

        public static void SetTag(this DependencyObject view, int tag) => data.GetOrCreateValue(view).Tag = tag;

        public static bool HasTag(this DependencyObject view) => data.TryGetValue(view, out var d) && d.Tag.HasValue;

        public static int GetTag(this DependencyObject view)
        {
            if (!data.TryGetValue(view, out var d) || !d.Tag.HasValue)
            {
                throw new InvalidOperationException("The view has no React tag.");
            }
            return d.Tag.Value;
        }

        public static void SetReactContext(this DependencyObject view, ThemedReactContext context) => data.GetOrCreateValue(view).Context = context;

        public static ThemedReactContext GetReactContext(this DependencyObject view)
        {
            if (!data.TryGetValue(view, out var d) || d.Context == null)
            {
                throw new InvalidOperationException("The view has no React context.");
            }
            return d.Context;
        }
    }
}
