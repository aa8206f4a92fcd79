using System;
using System.Collections.Generic;
using SeldaNix.DTOs;

namespace SeldaNix.Common.UI.Interfaces
{
    /// <summary>
    /// Names the resource dictionaries that make up a theme.
    /// </summary>
    public interface IThemeResourceLocator
    {
        IEnumerable<Uri> GetThemeLocations(Theme theme, List<ThemeModifier> themeModifiers);
    }
}
