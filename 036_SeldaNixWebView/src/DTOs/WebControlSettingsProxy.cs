using System;
using SeldaNix.WebView.Interfaces;
using Microsoft.Web.WebView2.Wpf;

namespace SeldaNix.WebView.DTOs;

/// <summary>
/// Implements a class to act as a proxy for the Web Control's Settings.
/// </summary>
internal class WebControlSettingsProxy : WebControlSettings
{
    /// <summary>
    /// Every property reads and writes the live CoreWebView2 settings, so this proxy is only usable
    /// after the core has been created. Before then, each access throws because CoreWebView2 is
    /// null.
    /// </summary>
    private readonly WebView2 webControl;

    /// <summary>
    /// Create an instance of this object.
    /// </summary>
    /// <param name="webControl">The Web Control that works with the WebView2 plugin.</param>
    public WebControlSettingsProxy(WebView2 webControl)
    {
        // A null control is rejected here, so a missing control shows up at construction rather
        // than on the first property access.
        this.webControl = webControl ?? throw new ArgumentNullException(nameof(webControl));
    }

    /// <summary>
    /// Determine if context menus are enabled.
    /// </summary>
    public override bool AreDefaultContextMenusEnabled
    {
        get { return webControl.CoreWebView2.Settings.AreDefaultContextMenusEnabled; }
        set { webControl.CoreWebView2.Settings.AreDefaultContextMenusEnabled = value; }
    }

    /// <summary>
    /// Determine if accelerator keys are enabled.
    /// </summary>
    public override bool AreBrowserAcceleratorKeysEnabled
    {
        get { return webControl.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled; }
        set { webControl.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = value; }
    }

    /// <summary>
    /// Determine if host objects are supported.
    /// </summary>
    public override bool AreHostObjectsAllowed
    {
        get { return webControl.CoreWebView2.Settings.AreHostObjectsAllowed; }
        set { webControl.CoreWebView2.Settings.AreHostObjectsAllowed = value; }
    }

    /// <summary>
    /// Determine if developer tools are enabled.
    /// </summary>
    public override bool AreDevToolsEnabled
    {
        get { return webControl.CoreWebView2.Settings.AreDevToolsEnabled; }
        set { webControl.CoreWebView2.Settings.AreDevToolsEnabled = value; }
    }

    /// <summary>
    /// Determine if scripts are enabled.
    /// </summary>
    public override bool IsScriptEnabled
    {
        get { return webControl.CoreWebView2.Settings.IsScriptEnabled; }
        set { webControl.CoreWebView2.Settings.IsScriptEnabled = value; }
    }

    /// <summary>
    /// Determine if web messages are enabled.
    /// </summary>
    public override bool IsWebMessageEnabled
    {
        get { return webControl.CoreWebView2.Settings.IsWebMessageEnabled; }
        set { webControl.CoreWebView2.Settings.IsWebMessageEnabled = value; }
    }
}
