using System;
using SeldaNix.WebView.DTOs;
using Microsoft.Web.WebView2.Wpf;

namespace SeldaNix.WebView.Adapters;

/// <summary>
/// Provides access to WebView2 specific functionality.
/// </summary>
public abstract class WebView2AdapterExtension : WebControlAdapterExtension
{
    /// <summary>
    /// Gets the Web Control to be used with the adapter.
    /// </summary>
    protected WebView2 WebControl { get; private set; }

    /// <summary>
    /// Attaches the embedded web browser object to the adapter extension.
    /// </summary>
    public void AttachObject(WebView2 webControl)
    {
        // An extension binds to one control only; to attach a different one, call DetachObject
        // first.
        if (WebControl != null)
            throw new InvalidOperationException("The WebBrowser object has already been set!");

        WebControl = webControl ?? throw new ArgumentNullException(nameof(webControl));

        RaiseObjectAttachedEvent();
    }

    /// <summary>
    /// Detaches the web browser object from the adapter extension.
    /// </summary>
    public void DetachObject()
    {
        // Detach always raises the detached event, even when nothing was attached.
        WebControl = null;
        RaiseObjectDetachedEvent();
    }
}
