using SeldaNix.Common.UI.Interfaces;
using SeldaNix.DTOs;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace SeldaNix.Managers
{
    /// <summary>
    /// Manage the theme for the application
    /// </summary>
    public static class ThemeManager
    {
        private const string FocusStyleKey = "RalsatixFocusVisualStyleDark";
        private const string RegistryPath = @"Software\Microsoft\Windows\CurrentVersion\Themes";
        private const string RegistryValueName = "CurrentTheme";
        private const string BlackContrastValue = "hcblack";
        private const string WhiteContrastValue = "hcwhite";
        private const string HighContrastPropertyName = "HighContrast";
        private const string ColorContrastMarker = "COLOR CONTRAST";
        private const string ImagesContrastMarker = "IMAGES CONTRAST";

        /// <summary>
        /// Serialises the removal and re-adding of the theme dictionaries.
        /// </summary>
        private static readonly object ResourceDictionariesLock = new object();
        /// <summary>
        /// Holds exactly the dictionaries this class added, so that only those are removed on
        /// reload.
        /// </summary>
        private static readonly List<ResourceDictionary> ResourceDictionaries = new List<ResourceDictionary>();
        /// <summary>
        /// Order matters: in WPF a later merged dictionary overrides an earlier one with the same
        /// key, so later locators take precedence.
        /// </summary>
        private static readonly IThemeResourceLocator[] ThemeResourceLocators =
        {
            new CommonResourceLocator(),
            new ThemeColorResourceLocator(),
            new ThemeFileResourceLocator(),
            new ThemeImageResourceLocator(),
        };

        /// <summary>
        /// The Theme value cast to int is the number written into bundle contrast keys.
        /// </summary>
        private static Theme CurrentTheme { get; set; } = Theme.Default;
        private static List<ThemeModifier> CurrentThemeModifiers { get; set; } = new List<ThemeModifier>();
        private static bool vdiMode = false;

        private static readonly ILogger Logger = new LazyLogger(nameof(ThemeManager));

        /// <summary>
        /// Gets the focus style
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ApplicationException"></exception>
        public static Style GetFocusStyle()
        {
            // FindResource throws when the key is missing, so the exception below is reached only
            // when the resource is not exactly a Style. A subclass of Style is rejected as well.
            var foundStyle = Application.Current.FindResource(FocusStyleKey);
            if (foundStyle != null && foundStyle.GetType() == typeof(Style))
            {
                return (Style)foundStyle;
            }

            throw new ApplicationException($"Cannot find style: {FocusStyleKey}");
        }

        /// <summary>
        /// Initialize the theme manager.
        /// </summary>
        /// <param name="vdiMode"></param>
        public static void Initialize(bool vdiMode)
        {
            // Must be set before GetThemeModifiers, which reads it.
            ThemeManager.vdiMode = vdiMode;

            var currentTheme = GetCurrentTheme();
            var themeModifiers = GetThemeModifiers();
            // firstTime forces a load even though the theme may equal the Default initial value.
            LoadTheme(currentTheme, themeModifiers, true);
            SystemParameters.StaticPropertyChanged += SystemParameters_StaticPropertyChanged;

            Logger.Info("Theme Manager initialized.");
        }

        /// <summary>
        /// Updates the current color and image contrast values in a WPF <c>ResourceDictionary</c> bundle.
        /// </summary>
        /// <param name="bundle"></param>
        /// <returns></returns>
        public static string ApplyCurrentThemeInBundle(string bundle)
        {
            // For example, "COLOR CONTRAST:0}" becomes "COLOR CONTRAST:2}" when CurrentTheme casts
            // to 2.
            var updatedBundle = UpdateContrastValue(bundle, ColorContrastMarker, (int)CurrentTheme);
            return UpdateContrastValue(updatedBundle, ImagesContrastMarker, (int)CurrentTheme);
        }

        private static void SystemParameters_StaticPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a high-contrast toggle triggers a theme reload.
            if (e.PropertyName == HighContrastPropertyName)
            {
                HighContrastPropertyChanged();
            }
        }

        private static void HighContrastPropertyChanged()
        {
            try
            {
                var currentTheme = GetCurrentTheme();
                // The stored modifiers are reused, so VDI mode survives a contrast change. Errors
                // are logged so the event handler does not throw.
                LoadTheme(currentTheme, CurrentThemeModifiers, false);
            }
            catch (Exception ex)
            {
                Logger.Error($"{ex}");
            }
        }


        private static Theme GetCurrentTheme()
        {
            var theme = Theme.Default;
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(RegistryPath))
                {
                    if (key?.GetValue(RegistryValueName) is string value)
                    {
                        // A value that contains both markers ends up White, because that check
                        // runs last. Any other value, or a missing key, stays Default.
                        if (value.Contains(BlackContrastValue))
                        {
                            theme = Theme.Black;
                        }
                        if (value.Contains(WhiteContrastValue))
                        {
                            theme = Theme.White;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Registry failures fall back to the Default theme.
                Logger.Error(e.Message);
            }

            return theme;
        }

        private static List<ThemeModifier> GetThemeModifiers()
        {
            var themeModifiers = new List<ThemeModifier>();
            if (vdiMode)
            {
                themeModifiers.Add(ThemeModifier.Vdi);
            }
            return themeModifiers;
        }

        private static void LoadTheme(Theme theme, List<ThemeModifier> themeModifiers, bool firstTime)
        {
            // SequenceEqual is order-sensitive, so the same modifiers in a different order still
            // trigger a reload.
            if (CurrentTheme != theme || !CurrentThemeModifiers.SequenceEqual<ThemeModifier>(themeModifiers) || firstTime)
            {
                ReloadResourceDictionaries(theme, themeModifiers);
                // State is updated only after the reload succeeds. If the reload throws, the old
                // values remain and the next change retries.
                CurrentTheme = theme;
                CurrentThemeModifiers = themeModifiers;
                Logger.Info($"The current theme is {CurrentTheme}");
            }
        }

        private static void ReloadResourceDictionaries(Theme theme, List<ThemeModifier> themeModifiers)
        {
            lock (ResourceDictionariesLock)
            {
                // Remove all existing Resource Dictionaries created by the Theme Manager:
                var applicationResources = Application.Current?.Resources.MergedDictionaries;
                // Dictionaries added by anyone else stay merged.
                ResourceDictionaries.ForEach(dict => applicationResources.Remove(dict));

                // Build the new list of Resource Dictionaries:
                var newResourceDictionaries = ThemeResourceLocators
                    .SelectMany(locator => locator.GetThemeLocations(theme, themeModifiers))
                    .Select(uri => new ResourceDictionary { Source = uri });
                // The query is lazy. AddRange runs it, creating each dictionary and loading its
                // Source at that point.
                ResourceDictionaries.Clear();
                ResourceDictionaries.AddRange(newResourceDictionaries);

                // Add all Resource Dictionaries to the application:
                ResourceDictionaries.ForEach(dict => applicationResources.Add(dict));
            }
        }

        /// <summary>
        /// Updates a contrast value in a WPF bundle
        /// 
        /// example nested key pair for color and images:
        ///     COLOR CONTRAST:1}:{IMAGES CONTRAST:1}
        /// 
        /// </summary>
        /// <param name="bundle">String representation from a resource.</param>
        /// <param name="key"><c>ResourceDictionary</c> key in bundle that contains <c>value</c>.</param>
        /// <param name="value">Value to update in bundle.</param>
        /// <returns>
        /// Updated copy of the given <c>bundle</c> with the updated key, if no key is found,
        /// the original bundle is returned.
        /// </returns>
        private static string UpdateContrastValue(string bundle, string key, int value)
        {
            // Regex.Match never returns null, even if no match is made.
            //   Use Match.Success to ensure a match is made.
            var matchKeyAndValue = Regex.Match(bundle, key + "(.*?)}", RegexOptions.Singleline);
            // The bundle is returned unchanged when the key or its number is not found.
            var retVal = bundle;

            // The key is used as a regex pattern, and the lazy "(.*?)}" stops at the first brace.
            // For example, "COLOR CONTRAST:1}:{IMAGES CONTRAST:1}" matches "COLOR CONTRAST:1}".
            if (matchKeyAndValue.Success)
            {
                // The matched text is later replaced everywhere it occurs in the bundle, not only
                // at this position.
                var strMatchKeyAndValue = matchKeyAndValue.Value;
                // Takes the first run of digits after the key.
                var matchValue = Regex.Match(strMatchKeyAndValue, @"\d+");

                if (matchValue.Success)
                {
                    // A digit run too large for int makes Convert.ToInt32 throw OverflowException.
                    var numValue = Convert.ToInt32(matchValue.Value);

                    // Only update the value if its not what is already in the bundle.
                    if (numValue != value)
                    {
                        // Construct the string to be replaced.
                        var targetReplacement = strMatchKeyAndValue.Replace(matchValue.Value, value.ToString());

                        // Replace target key and value with the new value.
                        retVal = bundle.Replace(strMatchKeyAndValue, targetReplacement);
                    }
                }
                else
                {
                    Logger.Error($"Failed to update bundle key [{key}] with value [{value}].");
                }
            }
            else
            {
                Logger.Error($"Failed to find key [{key}] in bundle.");
            }

            return retVal;
        }
    }
}
