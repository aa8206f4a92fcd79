using System;
using System.Collections.Generic;
using SeldaNix.Common.UI.Interfaces;
using SeldaNix.DTOs;

namespace SeldaNix.Managers
{
    /// <summary>
    /// The dictionaries that every theme shares.
    /// </summary>
    internal sealed class CommonResourceLocator : IThemeResourceLocator
    {
        public IEnumerable<Uri> GetThemeLocations(Theme theme, List<ThemeModifier> themeModifiers)
        {
            yield return ThemeResourceUri.Of("Common.xaml");
        }
    }

    /// <summary>
    /// The colors of the theme.
    /// </summary>
    internal sealed class ThemeColorResourceLocator : IThemeResourceLocator
    {
        public IEnumerable<Uri> GetThemeLocations(Theme theme, List<ThemeModifier> themeModifiers)
        {
            yield return ThemeResourceUri.Of($"Colors.{theme}.xaml");
        }
    }

    /// <summary>
    /// The file resources of the theme; VDI sessions get their own.
    /// </summary>
    internal sealed class ThemeFileResourceLocator : IThemeResourceLocator
    {
        public IEnumerable<Uri> GetThemeLocations(Theme theme, List<ThemeModifier> themeModifiers)
        {
            yield return ThemeResourceUri.Of(themeModifiers != null && themeModifiers.Contains(ThemeModifier.Vdi) ? "Files.Vdi.xaml" : "Files.xaml");
        }
    }

    /// <summary>
    /// The images of the theme.
    /// </summary>
    internal sealed class ThemeImageResourceLocator : IThemeResourceLocator
    {
        public IEnumerable<Uri> GetThemeLocations(Theme theme, List<ThemeModifier> themeModifiers)
        {
            yield return ThemeResourceUri.Of("Images.xaml");
        }
    }

    internal static class ThemeResourceUri
    {
        public static Uri Of(string fileName) => new Uri($"pack://application:,,,/SeldaNix;component/src/Themes/{fileName}", UriKind.Absolute);
    }
}
