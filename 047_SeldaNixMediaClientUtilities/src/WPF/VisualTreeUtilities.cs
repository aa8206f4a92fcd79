namespace SeldaNix.MediaClient.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Walks a WPF visual tree.
    /// </summary>
    public static class VisualTreeUtilities
    {
        /// <summary>
        /// Gets the descendants of <paramref name="element"/> of type <typeparamref name="T"/>, depth
        /// first in tree order. Each UIElement met is put to <paramref name="walkBehavior"/>, which
        /// decides whether it is reported and whether its children are walked; other visuals are
        /// walked through.
        /// </summary>
        public static IEnumerable<T> GetChildren<T>(DependencyObject element, Func<UIElement, WalkBehavior> walkBehavior)
        {
            var count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                var behavior = child is UIElement uiElement ? walkBehavior(uiElement) : WalkBehavior.SkipElementHandleChildren;
                if (!behavior.SkipElement && child is T match)
                {
                    yield return match;
                }

                if (!behavior.SkipChildren)
                {
                    foreach (var descendant in GetChildren<T>(child, walkBehavior))
                    {
                        yield return descendant;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the visual ancestors of <paramref name="element"/> of type <typeparamref name="T"/>,
        /// nearest first, that pass <paramref name="predicate"/> (all when it is null).
        /// </summary>
        public static IEnumerable<T> GetAncestors<T>(this DependencyObject element, Func<T, bool> predicate = null)
            where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(element);
            while (parent != null)
            {
                if (parent is T ancestor && (predicate == null || predicate(ancestor)))
                {
                    yield return ancestor;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }
        }

        /// <summary>
        /// Gets the first descendant of <paramref name="parent"/> of type <typeparamref name="T"/>,
        /// depth first in tree order, or null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent)
            where T : DependencyObject
        {
            var count = parent == null ? 0 : VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var match = child as T ?? FindChild<T>(child);
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }
    }
}
