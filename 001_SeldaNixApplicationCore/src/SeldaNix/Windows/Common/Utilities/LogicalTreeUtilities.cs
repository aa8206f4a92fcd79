using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SeldaNix.Windows.Common.Utilities
{
    /// <summary>
    /// Searches of a WPF logical tree.
    /// </summary>
    public static class LogicalTreeUtilities
    {
        /// <summary>
        /// Every descendant of <paramref name="parent"/> of type <typeparamref name="T"/>, depth first.
        /// </summary>
        public static IEnumerable<T> GetLogicalChildCollection<T>(DependencyObject parent) where T : DependencyObject
        {
            var result = new List<T>();
            if (parent != null)
            {
                foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
                {
                    if (child is T match)
                    {
                        result.Add(match);
                    }

                    result.AddRange(GetLogicalChildCollection<T>(child));
                }
            }

            return result;
        }

        /// <summary>
        /// The first descendant of <paramref name="parent"/> of type <typeparamref name="T"/> that
        /// <paramref name="predicate"/> accepts, or null.
        /// </summary>
        public static T FindLogicalChild<T>(DependencyObject parent, Func<T, bool> predicate) where T : DependencyObject
        {
            return GetLogicalChildCollection<T>(parent).FirstOrDefault(predicate);
        }
    }
}
