/*
 * Tracks one top-level WPF window for the WindowTracker base class. It finds the trackable
 * elements by walking the window's visual tree and makes a WpfControlTracker for each. It also
 * reports the windows that may cover this one.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.WindowTracking.DTOs;
using SeldaNix.WindowTracking.Interfaces;
using SeldaNix.WindowTracking.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace SeldaNix.WindowTracking.WindowTracking
{
    public class WpfWindowTracker : WindowTracker
    {
        private readonly ILoggerFacade loggerFacade;
        private readonly ILogger logger;
        private readonly Visual rootVisual;

        public WpfWindowTracker(HWNDWrapper window, TrackingCollection trackings, ILoggerFacade loggerFacade)
            : base(window, trackings, loggerFacade)
        {
            this.loggerFacade = loggerFacade ?? throw new ArgumentNullException(nameof(loggerFacade), $"Argument `{nameof(loggerFacade)}` is required!");
            this.logger = new LazyLogger<WpfWindowTracker>(loggerFacade);

            this.rootVisual = HwndSource.FromHwnd((IntPtr)window).RootVisual;
        }


        /// <summary>
        /// Each call builds a new walk delegate, so the opacity cache is not shared between calls.
        /// </summary>
        protected override IEnumerable<ITrackableElement> GetTrackableElements()
        {
            return GetChildren<ITrackableElement>(this.rootVisual);
        }

        protected override ControlTracker CreateControlTracker(ITrackableElement trackableElement, TrackingCollection trackings)
        {
            return new WpfControlTracker(this.Window, trackableElement, trackings, this.loggerFacade);
        }

        protected override IEnumerable<NamedRect> GetForegroundRects()
        {
            // The window itself comes first, then its parent chain; the windows above each of them
            // are collected in that order.
            var hwndWrappers = new HWNDWrapper[] { this.Window }.Concat(this.Window.GetParentAncestors());
            foreach (var hwndWrapper in hwndWrappers)
            {
                foreach (var window in hwndWrapper.GetTopWindows().Where(hwnd => IsSuitableForTracking(hwnd)))
                {
                    // FromHwnd gives null for windows that are not WPF in this process, and those
                    // are reported as full window rects.
                    var source = HwndSource.FromHwnd(window.HWND);
                    if (source != null)
                    {
                        var wpfWindow = source.RootVisual as Window;
                        // A transparent WPF window without a background covers only where its
                        // controls draw, so its controls are reported one by one instead of the
                        // whole window.
                        if (wpfWindow != null && wpfWindow.AllowsTransparency && !TrackingHelpers.HasBackground(wpfWindow))
                        {
                            // A fully transparent window covers nothing and yields no rect.
                            if (wpfWindow.Opacity == 0)
                            {
                                continue;
                            }

                            foreach (var child in VisualTreeUtilities.GetChildren<UIElement>(source.RootVisual, TrackingHelpers.GetWalkBehavior()))
                            {
                                yield return new ControlRect(child);
                            }

                            continue;
                        }
                    }

                    yield return new WindowRect(window);
                }
            }

            // Visible, suitable child windows also cover this window and are reported whole.
            foreach (var window in this.Window.GetChildWindows().Where(hwnd => IsSuitableForTracking(hwnd)))
            {
                yield return new WindowRect(window);
            }
        }

        private static IEnumerable<T> GetChildren<T>(DependencyObject element)
        {
            foreach (T trackableElement in VisualTreeUtilities.GetChildren<T>(element,
                TrackingHelpers.GetWalkBehavior()))
            {
                yield return trackableElement;
            }
        }

        private static bool IsSuitableForTracking(HWNDWrapper hwnd)
        {
            // A window must be visible, not cloaked, not on the BlackList and not transparent.
            return hwnd.IsVisible &&
                   !hwnd.IsCloacked &&
                   !BlackList.Instance.Match(hwnd) &&
                   !hwnd.IsTransparent;
        }
    }
}
