namespace SeldaNix.WebView.DTOs;

/// <summary>
/// Holds WebView2 specific creation settings.
/// </summary>
public class WebControlCreationProperties
{
    /// <summary>
    /// Path to write user data
    /// </summary>
    public string UserDataFolder { get; set; }

    /// <summary>
    /// Path to the folder holding a fixed version of the browser runtime
    /// </summary>
    public string BrowserExecutableFolder { get; set; }

    /// <summary>
    /// Use fixed version instead of automatic version
    /// </summary>
    public bool UseFixedVersion { get; set; }

    /// <summary>
    /// Set this to true if you do not want new windows or popups to open while webview in the main webview
    /// </summary>
    public bool SupressNewWindowAndOpenInMainWebView { get; set; }
}
