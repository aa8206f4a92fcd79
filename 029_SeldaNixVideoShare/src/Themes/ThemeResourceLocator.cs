using SeldaNix.Common.UI.Helpers;
using System.Reflection;

namespace SeldaNix.VideoShare.Themes
{
    /// <summary>
    /// Theme resource locator for byvideo-share package. which helps to dynamically load
    /// style at runtime based on selected theme instead of loading XAML resources directory.
    /// </summary>
    /// <seealso cref="SeldaNix.Common.UI.Helpers.ThemeResourceLocatorBase" />
    public class ThemeResourceLocator : ThemeResourceLocatorBase
    {
        /// <summary>
        /// Gets the name of the relative replativeuri for style resources.
        /// </summary>
        /// <returns>
        /// 'Themes/Colors/.'
        /// </returns>
        protected override string ThemesFolder => "Themes/Colors/";

        /// <summary>
        /// Gets the name of the assembly containing the style resources.
        /// </summary>
        /// <value>
        /// The name of the assembly containing the style.
        /// </value>
        protected override string AssemblyName => typeof(ThemeResourceLocator).Assembly.GetName()?.FullName;
    }
}
