/*
 * Tells the controller whether WebView2 can run and builds its settings and adapter. IsSupported
 * first looks for an installed runtime and, failing that, for a fixed-version browser folder
 * configured through SetWebControlCreationProperties. The same creation properties are attached as
 * AdditionalSettings to every settings object built here. WebView2Adapter.Initialize reads them
 * back to set the user data and executable folders.
 */
using System.IO;
using SeldaNix.WebView.Adapters;
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Interfaces;
using Microsoft.Web.WebView2.Core;

namespace SeldaNix.WebView.Plugins;

/// <summary>
/// Plugin that allows WebView2 embedded web browser control to be used with the WebViewController.
/// </summary>
public class WebView2Plugin : IWebViewPlugin
{
    /// <summary>
    /// The same instance, not a copy, becomes AdditionalSettings of each settings object built
    /// here; the fixed-version check also reads it.
    /// </summary>
    private WebControlCreationProperties webControlCreationProperties;

    /// <summary>
    /// Null until the first IsSupported call; afterwards it holds the last detection result.
    /// </summary>
    private bool? isSupported;
    private string runtimeVersion;

    /// <inheritdoc />
    public WebControlType WebControlType => WebControlType.WebView2;

    /// <inheritdoc />
    public bool IsSupported()
    {
        // Example: with no runtime and no properties set, the first call stores false. If
        // properties naming a folder that holds msedgewebview2.exe are set later, the next call
        // re-runs the fixed-version check and stores true. A true result is never rechecked.
        if (!isSupported.HasValue)
            isSupported = IsWebView2RunTimeInstalled();

        if (isSupported.HasValue && !isSupported.Value)
            isSupported = IsFixedVersionConfigured();

        return isSupported.GetValueOrDefault();
    }

    private bool IsFixedVersionConfigured()
    {
        return webControlCreationProperties != null && webControlCreationProperties.UseFixedVersion && !string.IsNullOrWhiteSpace(webControlCreationProperties.BrowserExecutableFolder) &&
               File.Exists(Path.Combine(webControlCreationProperties.BrowserExecutableFolder, "msedgewebview2.exe"));
    }

    private bool IsWebView2RunTimeInstalled()
    {
        // The detected version string is also kept in runtimeVersion.
        runtimeVersion = GetWebViewRuntimeVersion();
        return !string.IsNullOrEmpty(runtimeVersion);
    }

    /// <inheritdoc />
    public WebControlSettings GetWebControlSettings()
    {
        return GetWebControlSettings(false);
    }

    /// <inheritdoc />
    public WebControlSettings GetWebControlSettings(bool hardened)
    {
        if (hardened)
        {
            return new WebControlSettings
            {
                AreDefaultContextMenusEnabled = false,
                AreBrowserAcceleratorKeysEnabled = false,
                AreDropTargetNavigationsEnabled = false,
                AreDevToolsEnabled = false,
                AreNewWindowsAllowed = false,
                AreScriptErrorsSuppressed = true,
                AdditionalSettings = webControlCreationProperties
            };
        }
        else
        {
            return new WebControlSettings
            {
                AdditionalSettings = webControlCreationProperties
            };
        }
    }

    /// <summary>
    /// Pass WebView2 specific settings
    /// </summary>
    /// <param name="properties"></param>
    public void SetWebControlCreationProperties(WebControlCreationProperties properties)
    {
        webControlCreationProperties = properties;
    }

    /// <inheritdoc />
    public IWebControlAdapter CreateWebControlAdapter()
    {
        return new WebView2Adapter();
    }

    private static string GetWebViewRuntimeVersion()
    {
        var version = string.Empty;

        try
        {
            // Only WebView2RuntimeNotFoundException is caught; any other exception from the query
            // propagates out of IsSupported. A null version is returned as an empty string.
            version = CoreWebView2Environment.GetAvailableBrowserVersionString();
        }
        catch (WebView2RuntimeNotFoundException)
        {
            // This is not critical, just means you cannot use this plugin and must use one of the other available ones.
        }

        if (!string.IsNullOrEmpty(version))
            return version;
        else
            return string.Empty;
    }
}
