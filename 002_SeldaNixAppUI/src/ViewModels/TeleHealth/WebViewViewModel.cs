/*
 * Wraps a web view component for binding and tracks two flags: whether a component is attached and
 * whether a navigation has completed. Assigning WebView moves the navigation-completed
 * subscription from the old component to the new one, sets IsWebViewLoaded and raises
 * WebViewLoaded. The navigation handler then sets IsContentLoaded. Harden and
 * AddHostObjectToScript forward to the component's controller, so a component must be assigned
 * before either is called.
 */
using Prism.Mvvm;

using SeldaNix.WebView.Interfaces;
using SeldaNix.WebView.Events;
using System;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.AppUI.ViewModels.TeleHealth
{
    public class WebViewViewModel : BindableBase
    {
        private IWebViewComponent webViewComponent;

        private bool isWebViewLoaded = false;

        private bool isContentLoaded = false;

        public event EventHandler WebViewLoaded;

        public IWebViewComponent WebView
        {
            get
            {
                return this.webViewComponent;
            }
            set
            {
                // Captured before SetProperty replaces the field, so the callback can still detach
                // the handler from the previous component.
                IWebViewComponent oldValue = webViewComponent;


                // Prism runs this callback only when the value has actually changed; assigning the
                // same component again skips the resubscription and does not raise WebViewLoaded.
                base.SetProperty(ref this.webViewComponent, value,
                    
                    () =>
                 {
                     if (oldValue == webViewComponent) return;
                    
                     if (oldValue is not null)
                     {
                         oldValue.NavigationCompleted -= this.OnNavigationCompleted;
                     }

                     if (this.webViewComponent is not null)
                     {
                         // The helper unsubscribes before subscribing, so the handler is attached
                         // only once even if it was already present.
                         this.SubscribeToWebViewComponentEvents();
                         this.IsWebViewLoaded = true;
                         this.WebViewLoaded?.Invoke(this, EventArgs.Empty);
                     }
                     else
                     {
                         this.IsWebViewLoaded = false;
                     }
                 }, nameof(this.WebView));
            }
        }

        public IWebViewController Controller
        {
            get
            {
                if (WebView is null)
                {
                    return null;
                }

                return this.WebView.Controller;
            }
        }

        public bool IsWebViewLoaded
        {
            get
            {
                return this.isWebViewLoaded;
            }
            private set
            {
                base.SetProperty(ref this.isWebViewLoaded, value, nameof(this.IsWebViewLoaded));
            }
        }

        public bool IsContentLoaded
        {
            get
            {
                return this.isContentLoaded;
            }
            private set
            {
                base.SetProperty(ref this.isContentLoaded, value, nameof(this.IsContentLoaded));
            }
        }

        public void Harden()
        {
            // The field is dereferenced without a null check, so calling this before WebView is
            // set throws.
            this.webViewComponent.Controller.Harden();
        }

        public void AddHostObjectToScript(object hostObject)
        {
            // Registers the object under the fixed name "bridge".
            this.webViewComponent.Controller.AddHostObjectToScript("bridge", hostObject);
        }

        private void SubscribeToWebViewComponentEvents()
        {
            this.UnsubscribeFromWebViewComponentEvents();
            if (this.WebView is not null)
            {
                this.WebView.NavigationCompleted += this.OnNavigationCompleted;
            }
        }

        private void UnsubscribeFromWebViewComponentEvents()
        {
            if (this.WebView is not null)
            {
                this.WebView.NavigationCompleted -= this.OnNavigationCompleted;
            }
        }

        private void OnNavigationCompleted(object sender, WebViewNavigationCompletedEventArgs e)
        {
            // Set on any completed navigation and never cleared in this class, so it stays true
            // after the first navigation, even when a different component is assigned later.
            this.IsContentLoaded = true;
        }
    }
}
