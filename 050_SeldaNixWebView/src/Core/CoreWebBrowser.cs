/*
 * Wraps a WPF WebBrowser and installs itself as the hosted MSHTML document's IDocHostUIHandler, so
 * that WebControlSettings decide context menus, accelerator keys, new windows, script-error
 * silencing and drag-and-drop navigation. The constructor weakly subscribes to the control's
 * navigation events. Each Navigated reapplies the silent and drop-target settings and subscribes
 * to the COM browser events. Each LoadCompleted installs the UI handler on the newly loaded
 * document. MSHTML then calls the interface methods below, whose S_OK, S_FALSE or E_NOTIMPL result
 * tells it whether the host took over or its default behaviour should run.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Navigation;
using SeldaNix.WebView.DTOs;
using SeldaNix.WebView.Extensions;
using static SeldaNix.WebView.Native.NativeCOMInterfaces;
using static SeldaNix.WebView.Native.NativeTypes;
using IDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;
using HRESULT = SeldaNix.WebView.Native.NativeTypes;

namespace SeldaNix.WebView.Core
{
    internal partial class CoreWebBrowser : IDocHostUIHandler
    {
        /// <summary>
        /// Set when the first Dispose call finishes, so later calls do nothing.
        /// </summary>
        private bool disposedValue;

        #region Properties
        private WebBrowser WebControl { get; }
        /// <summary>
        /// GetHostInfo passes these flags to MSHTML. By default only redirect notification is
        /// enabled, and a change takes effect the next time MSHTML asks for host info.
        /// </summary>
        public HostUIFlags Flags { get; set; } = SetInitialFlags();
        #endregion

        #region Methods
        private static HostUIFlags SetInitialFlags()
        {
            return HostUIFlags.ENABLE_REDIRECT_NOTIFICATION;
        }

        public CoreWebBrowser(WebBrowser webControl) :
            this(webControl, new WebControlSettings())
        {
        }

        /// <summary>
        /// Both arguments are required; a null throws ArgumentNullException before any event is
        /// hooked.
        /// </summary>
        public CoreWebBrowser(WebBrowser webControl, WebControlSettings settings)
        {
            WebControl = webControl ?? throw new ArgumentNullException(nameof(webControl));
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));

            SubscribeToWebControlEvents();
        }

        #region Dispose implementation
        /// <summary>
        /// The weak WPF subscriptions are removed only when disposing is true, while the COM event
        /// unsubscribe runs on either path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    UnsubscribeFromWebControlEvents();
                }

                UnsubscribeFromWebBrowserEvents2();

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion

        #region Windows event handlers
        /// <summary>
        /// Weak subscriptions let the control raise events without keeping this object alive.
        /// Removing the handlers first means that calling this twice still leaves one handler per
        /// event.
        /// </summary>
        private void SubscribeToWebControlEvents()
        {
            // https://docs.microsoft.com/en-us/dotnet/framework/wpf/advanced/weak-event-patterns

            // Remove/Add to ensure only one active event subscription
            UnsubscribeFromWebControlEvents();

            WeakEventManager<WebBrowser, NavigatingCancelEventArgs>.AddHandler(WebControl, "Navigating", OnNavigating);
            WeakEventManager<WebBrowser, NavigationEventArgs>.AddHandler(WebControl, "Navigated", OnNavigated);
            WeakEventManager<WebBrowser, NavigationEventArgs>.AddHandler(WebControl, "LoadCompleted", OnLoadCompleted);
        }

        private void UnsubscribeFromWebControlEvents()
        {
            if (WebControl == null)
            {
                return;
            }

            WeakEventManager<WebBrowser, NavigatingCancelEventArgs>.RemoveHandler(WebControl, "Navigating", OnNavigating);
            WeakEventManager<WebBrowser, NavigationEventArgs>.RemoveHandler(WebControl, "Navigated", OnNavigated);
            WeakEventManager<WebBrowser, NavigationEventArgs>.RemoveHandler(WebControl, "LoadCompleted", OnLoadCompleted);
        }

        private void OnNavigating(object sender, NavigatingCancelEventArgs e)
        {
        }

        /// <summary>
        /// Runs after every navigation, so the silent and drop-target settings are pushed to the
        /// control each time and the COM event subscription is renewed.
        /// </summary>
        private void OnNavigated(object sender, NavigationEventArgs e)
        {
            WebControl?.SetSilent(Settings.AreScriptErrorsSuppressed);
            WebControl?.SetRegisterAsDropTarget(Settings.AreDropTargetNavigationsEnabled);

            SubscribeToWebBrowserEvents2();
        }

        private void OnLoadCompleted(object sender, NavigationEventArgs e)
        {
            // The cast yields null when there is no document or it is not an ICustomDoc, and then
            // no handler is installed. Otherwise each newly loaded document gets this object as
            // its UI handler.
            var doc = WebControl.Document as ICustomDoc;

            doc?.SetUIHandler(this);
        }
        #endregion

        #region Com interop event handlers
        private void UnsubscribeFromWebBrowserEvents2()
        {
            // The COM event source is fetched from the control through an extension method and
            // handed to the overload that detaches the handlers.
            var webEvents = WebControl.IID_DWebBrowserEvents2_Event();

            UnsubscribeFromWebBrowserEvents2(webEvents);
        }

        /// <summary>
        /// Setting cancel to true stops the browser from opening the new window; when
        /// AreNewWindowsAllowed is true the request goes ahead.
        /// </summary>
        private void OnNewWindow3(ref object ppDisp, ref bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            cancel = !Settings.AreNewWindowsAllowed;
        }
        #endregion

        #region IDocHostUIHandler
        /// <summary>
        /// Fixed at construction and read by every handler below, so setting changes must be made
        /// on this same instance.
        /// </summary>
        public WebControlSettings Settings { get; }

        /// <summary>
        /// S_OK tells MSHTML that the host handled the menu, so nothing is shown; S_FALSE lets
        /// MSHTML display its default menu. For that reason an enabled setting maps to S_FALSE.
        /// </summary>
        uint IDocHostUIHandler.ShowContextMenu(int dwID, POINT pt, object pcmdtReserved, object pdispReserved)
        {
            return Settings.AreDefaultContextMenusEnabled ? (uint)HRESULT.S_FALSE : (uint)HRESULT.S_OK;
        }

        uint IDocHostUIHandler.GetHostInfo(ref DOCHOSTUIINFO info)
        {
            // Flags is cast to the native int field, and a double-click value of 0 keeps the
            // default double-click behaviour.
            info.dwFlags = (int)Flags;
            info.dwDoubleClick = 0;

            return (uint)HRESULT.S_OK;
        }

        /// <summary>
        /// Returning E_NOTIMPL from these UI hooks leaves MSHTML to its own default handling.
        /// </summary>
        uint IDocHostUIHandler.ShowUI(int dwID, object activeObject, object commandTarget, object frame, object doc)
        {
            return (uint)HRESULT.E_NOTIMPL;
        }

        uint IDocHostUIHandler.HideUI()
        {
            return (uint)HRESULT.E_NOTIMPL;
        }

        uint IDocHostUIHandler.UpdateUI()
        {
            return (uint)HRESULT.E_NOTIMPL;
        }

        uint IDocHostUIHandler.EnableModeless(bool fEnable)
        {
            return (uint)HRESULT.E_NOTIMPL;
        }

        uint IDocHostUIHandler.OnDocWindowActivate(bool fActivate)
        {
            return (uint)HRESULT.E_NOTIMPL;
        }

        uint IDocHostUIHandler.OnFrameWindowActivate(bool fActivate)
        {
            return (uint)HRESULT.E_NOTIMPL;
        }

        uint IDocHostUIHandler.ResizeBorder(ref COMRECT rect, object doc, bool fFrameWindow)
        {
            return (uint)HRESULT.E_NOTIMPL;
        }

        /// <summary>
        /// Handles accelerator related commands sent to the host via keyboard or menu.
        /// </summary>
        uint IDocHostUIHandler.TranslateAccelerator(ref System.Windows.Forms.Message msg, ref Guid group, int nCmdID)
        {
            // S_OK marks the key as handled, so MSHTML ignores it; S_FALSE lets the browser
            // process its own accelerator keys.
            return Settings.AreBrowserAcceleratorKeysEnabled ? (uint)HRESULT.S_FALSE : (uint)HRESULT.S_OK;
        }

        uint IDocHostUIHandler.GetOptionKeyPath(string[] pbstrKey, int dw)
        {
            return (uint)HRESULT.E_NOTIMPL;
        }

        uint IDocHostUIHandler.GetDropTarget(object pDropTarget, out object ppDropTarget)
        {
            // The out parameter must be assigned, and null together with E_NOTIMPL means no
            // substitute drop target is offered.
            ppDropTarget = null;

            return (uint)HRESULT.E_NOTIMPL;
        }

        /// <summary>
        /// https://stackoverflow.com/questions/6388636/internet-explorer-scripting-object-complication
        /// 
        /// The document's external object looks at the IDocHostUIHandler that is installed above the document and retrieves the external object with IDocHostUIHandler::GetExternal().
        /// The two are not really connected explicitly; you have to return the same object in both.
        /// </summary>
        uint IDocHostUIHandler.GetExternal(out object ppDispatch)
        {
            // Returning the control's ObjectForScripting makes window.external in page script
            // reach the same object that the WPF control exposes. The result is null when none is
            // set.
            ppDispatch = WebControl.ObjectForScripting;

            return (uint)HRESULT.S_OK;
        }

        uint IDocHostUIHandler.TranslateUrl(int dwTranslate, string strURLIn, out string pstrURLOut)
        {
            // S_FALSE with a null output means the URL is used unchanged.
            pstrURLOut = null;

            return (uint)HRESULT.S_FALSE;
        }

        uint IDocHostUIHandler.FilterDataObject(IDataObject pDO, out IDataObject ppDORet)
        {
            // No replacement data object is supplied.
            ppDORet = null;

            return (uint)HRESULT.E_NOTIMPL;
        }
        #endregion
        #endregion
    }
}
