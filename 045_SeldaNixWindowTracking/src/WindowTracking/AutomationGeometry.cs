/*
 * Wraps a UI Automation element inside a given native window as visual geometry. Its screen bounds
 * and on-screen state are read once, at construction. CreateRegion builds from that snapshot, so
 * an element that has moved needs a new instance.
 */
using System;
using System.Windows.Automation;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.WindowTracking.WindowTracking
{
    internal class AutomationGeometry : IVisualGeometry
    {
        public AutomationGeometry(HWNDWrapper parentWindow, AutomationElement automationElement)
        {
            if (parentWindow == null)
                throw new ArgumentNullException(nameof(parentWindow), "ParentWindow argument is required!");

            if (automationElement == null)
                throw new ArgumentNullException(nameof(automationElement), "AutomationElement argument is required!");

            Window = parentWindow;
            AutomationElement = automationElement;

            // Reading Current queries the live element and can throw, for example when the element
            // no longer exists. Any failure leaves this geometry empty and invisible instead of
            // failing construction.
            try
            {
                AutomationElement.AutomationElementInformation info = AutomationElement.Current;
                System.Windows.Rect rect = info.BoundingRectangle;

                Bounds = new RECT(rect.Left, rect.Top, rect.Right, rect.Bottom);
                IsVisible = !info.IsOffscreen;
            }
            catch (Exception)
            {
                Bounds = default(RECT);
                IsVisible = false;
            }
        }

        public RECT Bounds { get; }

        public bool IsVisible { get; }

        public HWNDWrapper Window { get; }

        public AutomationElement AutomationElement { get; }

        public HRGNWrapper CreateRegion()
        {
            return new HRGNWrapper(Bounds);
        }

        public override string ToString()
        {
            return AutomationElement.ToString();
        }

        public string ToExtendedString()
        {
            try
            {
                // Id, class and name are read live here, while Bounds stays the construction
                // snapshot. If the read throws, the exception text is returned as the description.
                AutomationElement.AutomationElementInformation info = AutomationElement.Current;

                return "AutomationElement: {" +
                       $" Window: {Window}" +
                       $", Id: {info.AutomationId}" +
                       $", Class: {info.ClassName}" +
                       $", Name: {info.Name}" +
                       $", Bounds: {Bounds}" +
                       " }";
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }
    }
}
