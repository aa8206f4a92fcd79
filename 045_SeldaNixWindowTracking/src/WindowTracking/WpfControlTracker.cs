/*
 * Tracks one WPF element, which must implement ITrackableElement and be a UIElement, inside its
 * host window for the ControlTracker base class. It reports the element's screen rectangle and
 * that rectangle clipped by the window client area and by each ancestor's layout clip. It also
 * reports the elements that the visual tree walk reaches after the tracked element, as the areas
 * that may cover it.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.WindowTracking.DTOs;
using SeldaNix.WindowTracking.Interfaces;
using SeldaNix.WindowTracking.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;

using static SeldaNix.MediaClient.Utilities.VisualTreeUtilities;

namespace SeldaNix.WindowTracking.WindowTracking
{
    public class WpfControlTracker : ControlTracker
    {
        private readonly ILoggerFacade loggerFacade;
        private readonly ILogger logger;

        private UIElement TrackableUIElement { get; }

        private readonly Visual rootVisual;

        /// <summary>
        /// The base constructor receives the arguments before these checks run. rootWindow must be
        /// a handle with a WPF HwndSource in this process, since its RootVisual is read without a
        /// null check.
        /// </summary>
        public WpfControlTracker(HWNDWrapper rootWindow, ITrackableElement trackableElement, TrackingCollection trackings, ILoggerFacade loggerFacade)
            : base(rootWindow, trackableElement, trackings, loggerFacade)
        {
            if (rootWindow == null)
            {
                throw new ArgumentNullException(nameof(rootWindow), $"Argument `{nameof(rootWindow)}` is required!");
            }

            if (trackableElement == null)
            {
                throw new ArgumentNullException(nameof(trackableElement), $"Argument `{nameof(trackableElement)}` is required!");
            }

            UIElement wpfElement = trackableElement as UIElement;
            if (wpfElement != null)
            {
                TrackableUIElement = wpfElement;
            }
            else
            {
                throw new InvalidCastException("trackableElement is not UIElement");
            }

            this.rootVisual = HwndSource.FromHwnd((IntPtr)rootWindow).RootVisual;
            this.loggerFacade = loggerFacade ?? throw new ArgumentNullException(nameof(loggerFacade), $"Argument `{nameof(loggerFacade)}` is required!");
            this.logger = new LazyLogger<WpfControlTracker>(loggerFacade);
        }


        protected override IEnumerable<NamedRect> GetForegroundRects()
        {
            // A new walk delegate is made on each enumeration. Passing TrackableElement makes the
            // walk skip everything up to and including the tracked element.
            foreach (UIElement child in GetChildren<UIElement>(this.rootVisual, TrackingHelpers.GetWalkBehavior(this.TrackableElement)))
            {
                yield return new ControlRect(child);
            }

        }

        protected override NamedRect GetBounds()
        {
            return new ControlRect(this.TrackableUIElement);
        }

        /// <summary>
        /// Clips step by step: first to the host window's client area in screen coordinates, then
        /// to the layout clip of each ancestor.
        /// </summary>
        protected override NamedRect GetClipBounds()
        {
            NamedRect bounds = this.GetBounds();
            RECT parentClientRect = Transform.ClientToScreen(this.RootWindow, this.RootWindow.ClientRect);
            // When TryClipTo returns false, clipping stops and whatever it wrote to bounds is
            // returned.
            if (!bounds.TryClipTo(parentClientRect, out bounds))
            {
                return bounds;
            }

            foreach (FrameworkElement element in this.TrackableUIElement.GetAncestors<FrameworkElement>(
                el => (el != this.TrackableUIElement)))
            {
                var clip = LayoutInformation.GetLayoutClip(element);
                if (clip != null)
                {
                    // Layout clips are in the ancestor's own coordinates, so they are moved to
                    // screen coordinates before clipping.
                    var screenClip = Transform.VisualToScreen(element, clip.Bounds);
                    if (!bounds.TryClipTo(screenClip, out bounds))
                    {
                        return bounds;
                    }
                }
            }

            return bounds;
        }

        public override string ToString()
        {
            // The name part is empty when the element is not a FrameworkElement.
            return "Control: " + this.TrackableElement.TrackingName + " - " + (this.TrackableUIElement as FrameworkElement)?.Name;
        }
    }
}
