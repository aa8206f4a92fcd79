using System.Windows;

namespace SeldaNix.ReactNative.UIComponents.AttachedProperties
{
    /// <summary>
    /// Provides a SystemParameters counterpart that doesn't require manual updates
    /// </summary>
    public static class SystemParameterProperties
    {
        /// <summary>
        /// Identifies the <see cref="HighContrastProperty"/> dependency property
        /// </summary>
        public static readonly DependencyProperty HighContrastProperty =
            DependencyProperty.RegisterAttached("HighContrast", typeof(bool), typeof(SystemParameterProperties), new FrameworkPropertyMetadata
            {
                Inherits = true,
            });

        /// <summary>
        /// Gets the current value of the <see cref="HighContrastProperty" /> dependency property.
        /// </summary>
        /// <param name="element"></param>
        /// <returns>The value of the attached property.</returns>
        public static bool GetHighContrast(DependencyObject element)
        {
            // The value inherits down the visual tree, so setting it on a root reaches every
            // descendant. It defaults to false.
            return (bool)element.GetValue(HighContrastProperty);
        }

        /// <summary>
        /// Sets the value of the <see cref="HighContrastProperty" /> dependency property.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        public static void SetHighContrast(DependencyObject element, bool value)
        {
            // A null element throws here, unlike the other attached-property helpers, which ignore
            // null.
            element.SetValue(HighContrastProperty, value);
        }
    }
}
