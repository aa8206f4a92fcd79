/*
 * Reports the desktop-level areas that can cover this application's windows: a locked or secure
 * desktop, toast and Start views, a topmost foreground window from another process, the taskbar,
 * the task list overlay, a Slack notification and the emoji window. Lock state comes from two
 * volatile flags. Session-switch events and the desktop switch detector callback set these flags,
 * and they can run on other threads than the caller of GetFrontElements. Windows are found by
 * class name under the desktop window and, where needed, narrowed through UI Automation children.
 * The constructor subscribes to events and turns the screen reader flag on; the finalizer undoes
 * both.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.WindowTracking.DTOs;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Automation;

namespace SeldaNix.WindowTracking.WindowTracking
{
    internal class DesktopTracker
    {
        private readonly ILogger logger;
        private readonly DesktopSwitchDetector desktopSwitchDetector = new DesktopSwitchDetector();

        /// <summary>
        /// Volatile because the event and detector callbacks write these flags while tracking reads
        /// them.
        /// </summary>
        private volatile bool isSessionLocked = false;
        private volatile bool isSecureDesktop = false;

        public DesktopTracker(ILoggerFacade loggerFacade)
        {
            this.logger = new LazyLogger<DesktopTracker>(loggerFacade);
            
            Microsoft.Win32.SystemEvents.SessionSwitch += this.OnSessionSwitch;
            this.desktopSwitchDetector.Start(this.OnDesktopSwitch);
            // Notify OS that a screen reader is started so that it can contain various optimizations for screen reader interop
            SystemUtilities.SetScreenReader(true);
        }

        ~DesktopTracker()
        {
            // This application is no longer actively running a screen reader.
            SystemUtilities.SetScreenReader(false);
            
            Microsoft.Win32.SystemEvents.SessionSwitch -= this.OnSessionSwitch;
            this.desktopSwitchDetector.Stop();
        }

        /// <summary>
        /// A lazy iterator, so each enumeration queries the desktop again. A locked screen yields
        /// only one rect and stops, and any other lookup that fails is simply left out.
        /// </summary>
        public IEnumerable<NamedRect> GetFrontElements()
        {
            NamedRect rect;
            if (this.TryGetLockedScreenRect(out rect))
            {
                yield return rect;
                // A locked or secure desktop covers everything, so no other window needs to be
                // checked.
                yield break;
            }

            if (this.TryGetCoreWindowAutomationChildRect("NormalToastView", out rect))
            {
                yield return rect;
            }

            // The Start view result is passed to the foreground check so that the search window it
            // opens is not reported.
            bool isStartWindowVisible = false;
            if (this.TryGetCoreWindowAutomationChildRect("SplitViewFrameXAMLWindow", out rect))
            {
                // A 'SplitViewFrameXAMLWindow' as a item within the 'CoreWindow' class
                // indicates that the Windows Start Window is at screen.
                isStartWindowVisible = true;
                yield return rect;
            }

            if (this.TryGetForegroundWindowRect(isStartWindowVisible, out rect))
            {
                yield return rect;
            }

            if (this.TryGetDesktopChildWindowRect("Shell_TrayWnd", null, out rect))
            {
                yield return rect;
            }

            if (this.TryGetDesktopChildWindowRect("TaskListOverlayWnd", null, out rect))
            {
                yield return rect;
            }

            if (this.TryGetSlackNotificationWindowRect(out rect))
            {
                yield return rect;
            }

            if (this.TryGetEmojiWindowRect(out rect))
            {
                yield return rect;
            }
        }

        /// <summary>
        /// True if either the session is locked or the secure desktop is active.
        /// </summary>
        private bool IsScreenLocked => this.isSessionLocked || this.isSecureDesktop;

        private void OnSessionSwitch(object sender, Microsoft.Win32.SessionSwitchEventArgs e)
        {
            this.logger.Debug($"OnSessionSwitch: {e.Reason}");
            // Reasons other than lock and unlock leave the flag unchanged.
            if (e.Reason == Microsoft.Win32.SessionSwitchReason.SessionLock)
            {
                this.isSessionLocked = true;
            }
            else if (e.Reason == Microsoft.Win32.SessionSwitchReason.SessionUnlock)
            {
                this.isSessionLocked = false;
            }
        }

        private void OnDesktopSwitch(bool isSecureDesktop)
        {
            this.logger.Debug($"OnDesktopSwitch: IsSecureDesktop={isSecureDesktop}");
            this.isSecureDesktop = isSecureDesktop;
        }

        private bool TryGetLockedScreenRect(out NamedRect rect)
        {
            if (this.IsScreenLocked)
            {
                // DesktopRect stands for the whole desktop area.
                rect = new DesktopRect();
                return true;
            }

            rect = null;
            return false;
        }

        private bool TryGetEmojiWindowRect(out NamedRect rect)
        {
            // Only the first visible, uncloaked ApplicationFrameWindow with an empty title is
            // checked.
            var windows = this.GetDesktopChildWindows("ApplicationFrameWindow", string.Empty);
            var window = windows.FirstOrDefault();
            // All three tests must hold: the window is topmost, it belongs to explorer, and it
            // contains a CoreWindow named "Microsoft Text Input Application".
            if (window != null &&
                ((WindowStylesEx.TopMost & window.ExStyle) != 0) &&
                window.Process?.ProcessName == "explorer" &&
                window.FindWindow(null, "Windows.UI.Core.CoreWindow", "Microsoft Text Input Application") != null)
            {
                rect = new WindowRect(window);
                return true;
            }

            rect = null;
            return false;
        }

        private bool TryGetSlackNotificationWindowRect(out NamedRect rect)
        {
            // Goes through every visible Chrome_WidgetWin_1 window and returns the first that
            // passes every test.
            foreach (var window in GetDesktopChildWindows("Chrome_WidgetWin_1", null))
            {
                if ((WindowStylesEx.TopMost & window.ExStyle) != 0)
                {
                    if (window.Process?.ProcessName == "slack")
                    {
                        // The same on-screen condition is reused for both levels of the search
                        // below.
                        var conditionIsOnscreen = new PropertyCondition(AutomationElement.IsOffscreenProperty, false);
                        var conditionRenderHost = new AndCondition(
                            conditionIsOnscreen,
                            new PropertyCondition(AutomationElement.ClassNameProperty, "Chrome_RenderWidgetHostHWND"));

                        AutomationElement element;
                        // Looks two levels down, first for an on-screen render host child and then
                        // for any on-screen child of it; each step overwrites element, and the
                        // innermost match becomes the rect.
                        if (this.TryGetWindowAutomationElement(window, out element) &&
                            this.TryGetAutomationChild(element, conditionRenderHost, out element) &&
                            this.TryGetAutomationChild(element, conditionIsOnscreen, out element))
                        {
                            rect = new AutomationRect(window, element);
                            return true;
                        }
                    }
                }
            }

            rect = null;
            return false;
        }

        private bool TryGetForegroundWindowRect(bool isStartWindowVisible, out NamedRect rect)
        {
            var foreground = HWNDWrapper.ForegroundWindow;
            // Only a topmost foreground window counts; an ordinary foreground window is not
            // reported.
            if (foreground != null && (foreground.ExStyle & WindowStylesEx.TopMost) != 0)
            {
                int currentProcessId = Process.GetCurrentProcess().Id;
                int foregroundProcessId = foreground.ProcessID;
                // SearchUI's CoreWindow is treated as expected only while the Start view is
                // visible.
                bool isSearchWindow = isStartWindowVisible &&
                                      foreground.ClassName == "Windows.UI.Core.CoreWindow" &&
                                      foreground.Process?.ProcessName == "SearchUI";

                // Avoid tracking app's own windows and 'Search UI' windows, which are normal when the Windows Start window is visible.
                if (!isSearchWindow && foregroundProcessId != currentProcessId)
                {
                    rect = new WindowRect(foreground);
                    return true;
                }
            }

            rect = null;
            return false;
        }

        private bool TryGetDesktopChildWindowRect(string windowClass, string windowName, out NamedRect rect)
        {
            // Failures while finding or wrapping the window are logged and reported as not found,
            // so one bad lookup does not stop GetFrontElements.
            try
            {
                var window = this.GetDesktopChildWindows(windowClass, windowName).FirstOrDefault();
                if (window != null)
                {
                    rect = new WindowRect(window);
                    return true;
                }
            }
            catch (System.Exception e)
            {
                this.logger.Warn($"{nameof(TryGetDesktopChildWindowRect)} failed: {e}");
            }

            rect = null;
            return false;
        }

        private bool TryGetCoreWindowAutomationChildRect(string childElementId, out NamedRect rect)
        {
            try
            {
                var condition = new PropertyCondition(AutomationElement.AutomationIdProperty, childElementId);
                // Returns the first CoreWindow that has a direct child with the given automation
                // id.
                foreach (var coreWindow in GetDesktopChildWindows("Windows.UI.Core.CoreWindow", null))
                {
                    AutomationElement element;
                    if (this.TryGetWindowAutomationElement(coreWindow, out element) &&
                        this.TryGetAutomationChild(element, condition, out element))
                    {
                        rect = new AutomationRect(coreWindow, element);
                        return true;
                    }
                }
            }
            catch (System.Exception e)
            {
                this.logger.Warn($"{nameof(TryGetCoreWindowAutomationChildRect)} failed: {e}");
            }

            rect = null;
            return false;
        }

        private bool TryGetWindowAutomationElement(HWNDWrapper hwnd, out AutomationElement element)
        {
            // UI Automation builds the element from the window handle; a null result counts as not
            // found.
            element = AutomationElement.FromHandle(hwnd);
            return element != null;
        }

        private bool TryGetAutomationChild(AutomationElement element, Condition condition, out AutomationElement childElement)
        {
            // TreeScope.Children searches direct children only, not deeper descendants.
            childElement = element.FindFirst(TreeScope.Children, condition);
            return childElement != null;
        }

        private IEnumerable<HWNDWrapper> GetDesktopChildWindows(string windowClass, string windowName)
        {
            // With no desktop window, callers get an empty sequence instead of an exception.
            if (HWNDWrapper.DesktopWindow == null)
            {
                return Enumerable.Empty<HWNDWrapper>();
            }

            try
            {
                // Where is deferred, so the visibility and cloak filter runs when the caller
                // enumerates, outside this try block.
                return HWNDWrapper.DesktopWindow
                    .FindChildren(windowClass, windowName)
                    .Where(w => w.IsVisible && !w.IsCloacked);
            }
            catch (System.Exception e)
            {
                logger.Warn($"{nameof(GetDesktopChildWindows)} failed: {e}");
            }

            return Enumerable.Empty<HWNDWrapper>();
        }
    }
}
