namespace SeldaNix.WebView.DTOs
{
    /// <summary>
    /// The kinds of embedded web control a plugin can supply.
    /// </summary>
    public enum WebControlType
    {
        Unknown,
        WebBrowser,
        IE11WebBrowser,
        Edge,
        WebView2
    }
}
