using System;
using System.Collections.Generic;
using System.Linq;
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Interfaces;
using SeldaNix.WebView.Plugins;

namespace SeldaNix.WebView.Core
{
    public static class WebViewComponentManager
    {
        internal static readonly WebBrowserPlugin DefaultPlugin = new();

        private static readonly List<IWebViewPlugin> PluginRepository = new();

        public static IEnumerable<IWebViewPlugin> Plugins => PluginRepository;
        public static WebControlSettings GetInitialWebControlSettings(WebControlType webControlType) => GetInitialWebControlSettings(webControlType, false);

        public static WebControlSettings GetInitialWebControlSettings(WebControlType webControlType, bool hardened)
        {
            // The built-in browser's types share the first branch, Edge and WebView2 the second.
            WebControlSettings settings = default;

            switch (webControlType)
            {
                case WebControlType.Unknown:
                case WebControlType.WebBrowser:
                case WebControlType.IE11WebBrowser:
                {
                    // Uses a plugin registered under the type when present, otherwise the built-in
                    // plugin's settings.
                    var plugin = GetPlugin(webControlType);
                    settings = plugin != null ? plugin.GetWebControlSettings(hardened) : DefaultPlugin.GetWebControlSettings(hardened);
                    break;
                }
                case WebControlType.Edge:
                case WebControlType.WebView2:
                    // No fallback here: with no plugin registered under the type the settings are null.
                    settings = GetPlugin(webControlType)?.GetWebControlSettings(hardened);
                    break;
            }

            return settings;
        }

        /// <summary>
        /// AddPlugin keeps at most one plugin per type, so SingleOrDefault returns null when absent
        /// rather than throwing on duplicates.
        /// </summary>
        public static IWebViewPlugin GetPlugin(WebControlType type) => PluginRepository.SingleOrDefault(p => p.WebControlType == type);

        /// <summary>
        /// Adds a web control plugin to the manager. If a plugin with the same type as the parameter already exists, the
        /// existing plugin is unregistered.
        /// </summary>
        /// <param name="plugin">The web control plugin which should be registered with the manager.</param>
        public static void AddPlugin(IWebViewPlugin plugin)
        {
            if (plugin == null) throw new ArgumentNullException(nameof(plugin));
            // Removing first keeps the one-plugin-per-type rule and moves the replacement to the
            // end of the lookup order.
            PluginRepository.RemoveAll(p => p.WebControlType == plugin.WebControlType);
            PluginRepository.Add(plugin);
        }

        /// <summary>
        /// Unregisters a web control plugin from the manager.
        /// </summary>
        /// <param name="plugin">
        /// The web control plugin which should be unregistered. Only plugins of an assigned web control type
        /// (e.g. <see cref="WebControlType.Edge"/> can be unregistered.
        /// </param>
        public static void RemovePlugin(IWebViewPlugin plugin)
        {
            // Removes by type, so a different instance registered under the same type is removed
            // too.
            if (plugin != null) PluginRepository.RemoveAll(p => p.WebControlType == plugin.WebControlType);
        }

        public static void RemovePlugin(WebControlType type) => PluginRepository.RemoveAll(p => p.WebControlType == type);

        public static void ClearPlugins() => PluginRepository.Clear();
    }
}
