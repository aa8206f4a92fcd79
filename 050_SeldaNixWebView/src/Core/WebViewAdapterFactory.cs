/*
 * Picks the web control adapter to create, either from the first registered plugin that is
 * supported and returns one, or from the plugin registered for a given type, falling back to the
 * built-in default plugin otherwise.
 */
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Interfaces;

namespace SeldaNix.WebView.Core
{
    internal static class WebViewAdapterFactory
    {
        public static IWebControlAdapter Create()
        {
            var plugins = WebViewComponentManager.Plugins;

            IWebControlAdapter adapter = null;

            // Plugins are tried in list order, where AddPlugin appends, so re-registering a type
            // moves it last.
            foreach (var plugin in plugins)
            {
                if (plugin == null || !plugin.IsSupported()) continue;
                adapter = plugin.CreateWebControlAdapter();
                if (adapter != null) break;
            }

            return adapter ?? WebViewComponentManager.DefaultPlugin.CreateWebControlAdapter();
        }

        public static IWebControlAdapter Create(WebControlType type)
        {
            var plugin = WebViewComponentManager.GetPlugin(type);
            if (plugin == null || !plugin.IsSupported()) return WebViewComponentManager.DefaultPlugin.CreateWebControlAdapter();
            var adapter = plugin.CreateWebControlAdapter();
            return adapter ?? WebViewComponentManager.DefaultPlugin.CreateWebControlAdapter();
        }
    }
}
