using System.Windows;
using System.Windows.Media;

namespace SeldaNix.AppUI.Themes
{
    /// <summary>
    /// Finds theme resources of the running application by key.
    /// </summary>
    public static class ThemeResourceLocator
    {
        /// <summary>
        /// Returns the brush the application's resources hold under the key, or a new solid brush of the fallback colour.
        /// </summary>
        public static Brush FindBrushResource(string key, Color fallbackColor)
        {
            var brush = Application.Current?.TryFindResource(key) as Brush;
            return brush?.CloneCurrentValue() ?? new SolidColorBrush(fallbackColor);
        }
    }
}
