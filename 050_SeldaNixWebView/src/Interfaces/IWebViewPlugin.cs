using SeldaNix.WebView.DTOs;

namespace SeldaNix.WebView.Interfaces
{
    /// <summary>
    /// Supplies one kind of web control to the <see cref="Core.WebViewComponentManager"/>.
    /// </summary>
    public interface IWebViewPlugin
    {
        WebControlType WebControlType { get; }

        bool IsSupported();

        WebControlSettings GetWebControlSettings();

        WebControlSettings GetWebControlSettings(bool hardened);

        IWebControlAdapter CreateWebControlAdapter();
    }
}
