/*
 * Describes a UI Automation element as a named rectangle. Its name joins the root window, the
 * process name read through the window's cache record, and the element's AutomationId, ClassName
 * and Name. Its rectangle is the element's BoundingRectangle.
 */
using SeldaNix.MediaClient.Utilities;
using SeldaNix.WindowTracking.Extensions;
using System.Diagnostics;
using System.Windows.Automation;

namespace SeldaNix.WindowTracking.DTOs
{
    public class AutomationRect : NamedRect
    {
        private readonly HWNDWrapper rootWindow;
        private readonly AutomationElement element;
        public AutomationRect(HWNDWrapper rootWindow, AutomationElement element)
        {
            this.rootWindow = rootWindow;
            this.element = element;
        }
        protected override string ComputeName()
        {
            AutomationElement.AutomationElementInformation element = this.element.Current;
            // If the window has no Process, processName is null and appears empty in the name.
            string processName = this.rootWindow.GetCacheRecord().Process?.GetCacheRecord().ProcessName;
            return $"AutomationElement: [Window: {rootWindow}, Process: {processName}, AutomationId: {element.AutomationId}, ClassName: {element.ClassName}, Name: {element.Name}]";
        }
        protected override RECT ComputeRect()
        {
            // Current reads the element's live values, so each call can return a new position.
            System.Windows.Rect rect = this.element.Current.BoundingRectangle;
            return new RECT(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }
        protected override NamedRect Clone()
        {
            // The clone shares the same window and element references.
            return new AutomationRect(this.rootWindow, this.element);
        }
    }
}
