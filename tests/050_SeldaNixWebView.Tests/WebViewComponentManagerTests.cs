/*
 * Tests the static WebViewComponentManager registry of web control plugins and the initial
 * settings it hands out per control type. The registry is static, so every test clears it first
 * and again in finally, and no test sees another's plugins. Plugins are keyed by control type, and
 * registering a second plugin of the same type replaces the first. Settings depend on the hardened
 * flag, and a type with no plugin and no fallback yields null.
 */
using SeldaNix.WebView.Core;
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Plugins;
using Xunit;

namespace SeldaNix.WebView.Tests
{
    public class WebViewComponentManagerTests
    {
        [Fact]
        public void PluginsAreKeptOnePerTypeAndHandOutTheirInitialSettings()
        {
            WebViewComponentManager.ClearPlugins();
            try
            {
                var first = new WebView2Plugin();
                var second = new WebView2Plugin();
                // Only the second plugin gets creation properties; adding it after the first of
                // the same type replaces it, so GetPlugin returns it and one plugin is listed.
                second.SetWebControlCreationProperties(new WebControlCreationProperties { UserDataFolder = "data" });
                WebViewComponentManager.AddPlugin(first);
                WebViewComponentManager.AddPlugin(second);

                Assert.Same(second, WebViewComponentManager.GetPlugin(WebControlType.WebView2));
                Assert.Single(WebViewComponentManager.Plugins);

                // Unknown falls back to the built-in browser plugin; hardening turns the dev tools off.
                var hardened = WebViewComponentManager.GetInitialWebControlSettings(WebControlType.Unknown, true);
                Assert.False(hardened.AreDevToolsEnabled);
                Assert.True(hardened.AreScriptErrorsSuppressed);
                // Without the hardened argument dev tools stay on.
                Assert.True(WebViewComponentManager.GetInitialWebControlSettings(WebControlType.Unknown).AreDevToolsEnabled);

                // Edge has no fallback: with no Edge plugin there are no settings.
                Assert.Null(WebViewComponentManager.GetInitialWebControlSettings(WebControlType.Edge));

                // Removal is by control type, not by instance.
                WebViewComponentManager.RemovePlugin(WebControlType.WebView2);
                Assert.Null(WebViewComponentManager.GetPlugin(WebControlType.WebView2));
            }
            finally
            {
                WebViewComponentManager.ClearPlugins();
            }
        }

        [Theory]
        [InlineData(WebControlType.IE11WebBrowser, false)]
        [InlineData(WebControlType.IE11WebBrowser, true)]
        [InlineData(WebControlType.WebView2, false)]
        [InlineData(WebControlType.WebView2, true)]
        public void TheAdaptersTypesGetInitialSettings(WebControlType adapterType, bool hardened)
        {
            WebViewComponentManager.ClearPlugins();
            try
            {
                // As App registers it; the built-in browser needs no registration.
                WebViewComponentManager.AddPlugin(new WebView2Plugin());

                // IE11WebBrowser gets settings with only WebView2 registered, and WebView2 from
                // the plugin added above; either way dev tools are on exactly when not hardened.
                var settings = WebViewComponentManager.GetInitialWebControlSettings(adapterType, hardened);

                Assert.NotNull(settings);
                Assert.Equal(!hardened, settings.AreDevToolsEnabled);
            }
            finally
            {
                WebViewComponentManager.ClearPlugins();
            }
        }

        [Fact]
        public void WebView2PluginPassesItsCreationPropertiesWithTheSettings()
        {
            var plugin = new WebView2Plugin();
            var properties = new WebControlCreationProperties { UseFixedVersion = true, BrowserExecutableFolder = "runtime" };
            plugin.SetWebControlCreationProperties(properties);

            // Called on the plugin directly, without the manager; the settings carry the very
            // properties instance set above, not a copy.
            var settings = plugin.GetWebControlSettings(true);

            Assert.Same(properties, settings.AdditionalSettings);
            Assert.False(settings.AreNewWindowsAllowed);
        }
    }
}
