/*
 * Extends IWebViewController with an adapter's lifecycle, its WPF control element, its live
 * settings and extension hookup, and adds disposal.
 */
using System;
using System.Windows;
using SeldaNix.WebView.Adapters;
using SeldaNix.WebView.DTOs;

namespace SeldaNix.WebView.Interfaces
{
    /// <summary>
    /// Adapts one kind of embedded web control to the <see cref="IWebViewController"/> contract.
    /// </summary>
    public interface IWebControlAdapter : IWebViewController, IDisposable
    {
        event EventHandler<RoutedEventArgs> WebViewUnloaded;

        bool IsInitialized { get; }

        WebControlType WebControlType { get; }

        FrameworkElement WebControl { get; }

        IWebControlSettings WebControlSettings { get; }

        void Initialize(WebControlSettings initialSettings);

        void Deinitialize();

        /// <summary>
        /// Also declared on IWebViewController; one implementing method satisfies both interfaces.
        /// </summary>
        void Harden();

        /// <summary>
        /// The result reports whether the extension was taken.
        /// </summary>
        bool ConfigureAdapterExtension(WebControlAdapterExtension extension);
    }
}
