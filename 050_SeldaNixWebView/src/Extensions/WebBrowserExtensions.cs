/*
 * Extension methods that reach the native browser object behind a WPF WebBrowser, used to read or
 * set its Silent and RegisterAsDropTarget flags, stop loading, get its event interfaces and set or
 * estimate zoom. SHDocVw_WebBrowser queries the loaded document as a COM service provider, and the
 * other accessors build on its result. Every COM access goes through ExecuteOnDispatcher so it
 * runs on the control's UI thread. Each getter writes into a captured local and returns null or
 * false when no document or browser is available.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using SHDocVw;
using SeldaNix.WebView.Native;

namespace SeldaNix.WebView.Extensions
{
    public static class WebBrowserExtensions
    {
        /// <summary>
        /// Returns null when the document is null, is not a service provider, or the queried
        /// service is not a WebBrowser, so the caller can only use it after a document has loaded.
        /// </summary>
        public static WebBrowser SHDocVw_WebBrowser(this System.Windows.Controls.WebBrowser webControl)
        {
            WebBrowser returnValue = null;

            ExecuteOnDispatcher(
                webControl,
                () =>
                {
                    var serviceProvider = webControl.Document as NativeCOMInterfaces.IServiceProvider;
                    if (serviceProvider != null)
                    {
                        // The service id passed to QueryService is the interop WebBrowser type's
                        // GUID, paired with the IWebBrowserApp interface id.
                        Guid SID_SWebBrowserApp = typeof(WebBrowser).GUID;
                        var browser = serviceProvider.QueryService(ref NativeCOMInterfaces.IID_IWebBrowserApp, ref SID_SWebBrowserApp) as WebBrowser;
                        if (browser != null)
                        {
                            returnValue = browser;
                        }
                    }
                });

            return returnValue;
        }

        public static IWebBrowser2 IID_IWebBrowser2(this System.Windows.Controls.WebBrowser webControl)
        {
            IWebBrowser2 returnValue = null;

            ExecuteOnDispatcher(
                webControl,
                () =>
                {
                    if (webControl.Document != null)
                    {
                        // This nested call reaches ExecuteOnDispatcher again, but it is already on
                        // the dispatcher thread, so CheckAccess is true and it runs inline rather
                        // than blocking on Invoke.
                        IWebBrowser2 browser = webControl.SHDocVw_WebBrowser();

                        if (browser != null)
                        {
                            returnValue = browser;
                        }
                    }
                });

            return returnValue;
        }

        public static bool IsSilentEnabled(this System.Windows.Controls.WebBrowser webControl)
        {
            var returnValue = false;

            ExecuteOnDispatcher(
                webControl,
                () =>
                {
                    // With no browser available, the getter reports false rather than failing.
                    returnValue = webControl.IID_IWebBrowser2()?.Silent ?? false;
                });

            return returnValue;
        }

        /// <summary>
        /// When no browser is available, nothing is set and no error is raised.
        /// </summary>
        public static void SetSilent(this System.Windows.Controls.WebBrowser webControl, bool value)
        {
            ExecuteOnDispatcher(
                webControl,
                () =>
                {
                    IWebBrowser2 browser = webControl.IID_IWebBrowser2();

                    if (browser != null)
                    {
                        browser.Silent = value;
                    }
                });
        }

        public static bool IsRegisterAsDropTargetEnabled(this System.Windows.Controls.WebBrowser webControl)
        {
            var returnValue = false;

            ExecuteOnDispatcher(
                webControl,
                () =>
                {
                    returnValue = webControl.IID_IWebBrowser2()?.RegisterAsDropTarget ?? false;
                });

            return returnValue;
        }

        public static void SetRegisterAsDropTarget(this System.Windows.Controls.WebBrowser webControl, bool value)
        {
            ExecuteOnDispatcher(
                webControl,
                () =>
                {
                    IWebBrowser2 browser = webControl.IID_IWebBrowser2();

                    if (browser != null)
                    {
                        browser.RegisterAsDropTarget = value;
                    }
                });
        }

        public static void Stop(this System.Windows.Controls.WebBrowser webControl)
        {
            ExecuteOnDispatcher(
                    webControl,
                    () =>
                    {
                        webControl.IID_IWebBrowser2()?.Stop();
                    });
        }

        public static DWebBrowserEvents_Event IID_DWebBrowserEvents_Event(this System.Windows.Controls.WebBrowser webControl)
        {
            DWebBrowserEvents_Event returnValue = null;

            ExecuteOnDispatcher(
                webControl,
                () =>
                {
                    if (webControl.Document != null)
                    {
                        // The pattern match does a runtime cast, so a browser without this event
                        // interface gives null.
                        if (webControl.SHDocVw_WebBrowser() is DWebBrowserEvents_Event browser)
                        {
                            returnValue = browser;
                        }
                    }
                });

            return returnValue;
        }

        public static DWebBrowserEvents2_Event IID_DWebBrowserEvents2_Event(this System.Windows.Controls.WebBrowser webControl)
        {
            DWebBrowserEvents2_Event returnValue = null;

            ExecuteOnDispatcher(
                webControl,
                () =>
                {
                    if (webControl.Document != null)
                    {
                        // This assignment compiles without a cast, so any browser found is
                        // returned as this event source.
                        DWebBrowserEvents2_Event browser = webControl.SHDocVw_WebBrowser();

                        if (browser != null)
                        {
                            returnValue = browser;
                        }
                    }
                });

            return returnValue;
        }

        public static void Zoom(this System.Windows.Controls.WebBrowser webControl, int zoomFactor)
        {
            // A null control or a factor of exactly 100 makes no call at all.
            if (webControl == null || zoomFactor == 100) return;

            object opt = 0;
            object cmdExecOpt = 63;
            // Reads the control's non-public field named "_axIWebBrowser2" by reflection; if it is
            // not found, the null-conditional chain skips the call.
            var axIWebBrowser2 = typeof(System.Windows.Controls.WebBrowser).GetField("_axIWebBrowser2", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(webControl);
            // ExecWB is invoked late-bound, with the command id, option, zoom factor and a null
            // output pointer in that order.
            axIWebBrowser2?.GetType().InvokeMember("ExecWB", BindingFlags.InvokeMethod, null, axIWebBrowser2, new[] { cmdExecOpt, opt, zoomFactor, IntPtr.Zero });
        }

        public static int GetZoomFactor(this System.Windows.Controls.WebBrowser webControl)
        {
            using (var graphics = Graphics.FromHwnd(Process.GetCurrentProcess().MainWindowHandle))
            {
                var dpiX = graphics.DpiX;
                // The DPI is truncated to an int for this check, so a value such as 96.5 also
                // gives 100.
                if ((int)dpiX == 96) return 100;
                // Worked example at 144 DPI: 100 * ((144 - 96) / 96 + 1) = 150, 150 / 25 = 6,
                // the ceiling is 6, and 6 * 25 gives 150. Results are always multiples of 25.
                return Convert.ToInt32(Math.Ceiling((100.0f * ((dpiX - 96.0f) / 96.0f + 1) / 25d))) * 25;
            }
        }

        /// <summary>
        /// Invoke is synchronous, so a value the callback assigns to a caller's local is set before
        /// this method returns. A null control, dispatcher or callback runs nothing, and callers
        /// then return their defaults.
        /// </summary>
        private static void ExecuteOnDispatcher(System.Windows.Controls.WebBrowser webControl, Action callback)
        {
            if (webControl?.Dispatcher == null || callback == null)
            {
                return;
            }

            if (webControl.Dispatcher.CheckAccess())
            {
                callback();
                return;
            }

            webControl.Dispatcher.Invoke(callback);
        }
    }
}
