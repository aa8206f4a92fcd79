/*
 * Binds a WPF WebBrowser to an adapter extension, hiding the base class's WebControl, and raises
 * the attached or detached event after each change.
 */
using System;

namespace SeldaNix.WebView.Adapters
{
    public abstract class WebBrowserAdapterExtension : WebControlAdapterExtension
    {
        protected new System.Windows.Controls.WebBrowser WebControl { get; private set; }

        public void AttachObject(System.Windows.Controls.WebBrowser webControl)
        {
            // Only DetachObject resets WebControl, so it must run before another attach.
            if (WebControl != null) throw new InvalidOperationException("The WebBrowser object has already been set!");
            WebControl = webControl ?? throw new ArgumentNullException(nameof(webControl));
            RaiseObjectAttachedEvent();
        }

        public void DetachObject()
        {
            WebControl = null;
            RaiseObjectDetachedEvent();
        }
    }
}
