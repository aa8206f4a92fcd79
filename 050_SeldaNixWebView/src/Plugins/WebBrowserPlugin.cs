/*
 * Plugin that reports the WebBrowser control type as always supported, builds its settings in a
 * default or a hardened form, and creates a WebBrowserAdapter.
 */
using SeldaNix.WebView.Adapters;
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Interfaces;


namespace SeldaNix.WebView.Plugins
{
    public class WebBrowserPlugin : IWebViewPlugin
    {
        public WebControlType WebControlType => WebControlType.WebBrowser;

        public bool IsSupported()
        {
            return true;
        }

        public WebControlSettings GetWebControlSettings()
        {
            return GetWebControlSettings(false);
        }

        public WebControlSettings GetWebControlSettings(bool hardened)
        {
            // The hardened form turns off context menus, accelerator keys, drop navigation, dev
            // tools and new windows, and suppresses script errors.
            if (hardened)
            {
                return new WebControlSettings()
                {
                    AreDefaultContextMenusEnabled = false,
                    AreBrowserAcceleratorKeysEnabled = false,
                    AreDropTargetNavigationsEnabled = false,
                    AreDevToolsEnabled = false,
                    AreNewWindowsAllowed = false,
                    AreScriptErrorsSuppressed = true
                };
            }

            // The default form leaves every setting at the WebControlSettings initial values.
            return new WebControlSettings();
        }

        public IWebControlAdapter CreateWebControlAdapter()
        {
            return new WebBrowserAdapter();
        }
    }
}
