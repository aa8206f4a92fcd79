/*
 * Decides, element by element, how a walk over a WPF visual tree treats each UIElement: whether it
 * is reported as an area covering what lies beneath it, and whether its children are visited.
 * GetWalkBehavior builds a new delegate each time, with its own opacity cache and found flag, so
 * each walk should get its own delegate. In that delegate the first matching rule decides.
 * HasBackground is also called directly by the window tracker.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using SeldaNix.MediaClient.Utilities;

using static SeldaNix.MediaClient.Utilities.VisualTreeUtilities;

namespace SeldaNix.WindowTracking.Utilities
{
    public static class TrackingHelpers
    {
        /// <summary>
        /// Used both for the opacity multiplied up the ancestor chain and for a solid brush's
        /// alpha; for example, two ancestors at 0.5 give 0.25, which falls below it.
        /// </summary>
        private const double OpacityThreshold = 0.3;

        public static Func<UIElement, WalkBehavior> GetWalkBehavior(object trackableElement = null)
        {
            // Captured by the returned lambda, so the cache and the flag persist across every
            // element of one walk and are never shared between delegates.
            var effectiveOpacityCache = new Dictionary<UIElement, double>();
            bool videoControlFound = false;
            return (element) =>
            {
                // In the case of screen sharing, WalkBehavior should be to start reading
                // the visual tree for the sharing control items (such as the main toolbar).
                if (trackableElement != null && !videoControlFound)
                {
                    // While a trackable element is given and not yet reached, every element up to
                    // and including it is skipped but its children are still visited; the rules
                    // below apply only to elements reached after it.
                    videoControlFound = element == trackableElement;
                    return WalkBehavior.SkipElementHandleChildren;
                }

                if ((element as Image)?.Name == "PART_Image")
                {
                    return WalkBehavior.SkipElementAndChildren;
                }

                // A ScrollViewer not named PART_Scroll is reported whole without descending into
                // it; one named PART_Scroll falls through to the later rules.
                if ((element as ScrollViewer) is ScrollViewer viewer
                    && viewer.Name != "PART_Scroll")
                {
                    return WalkBehavior.HandleElementSkipChildren;
                }

                if (!element.IsHitTestVisible)
                {
                    return WalkBehavior.SkipElementHandleChildren;
                }

                // The opacity is computed only for elements that are still visible, so invisible
                // elements never enter the cache.
                if (!element.IsVisible ||
                    (CalculateEffectiveOpacity(element, effectiveOpacityCache) < OpacityThreshold))
                {
                    return WalkBehavior.SkipElementAndChildren;
                }

                // Checked before IsControlType because ContentControl and ItemsControl derive from
                // Control, so a Button is judged by its background here.
                if (IsContentType(element))
                {
                    if (HasBackground(element))
                    {
                        // With ClipToBounds set, children cannot draw outside the element, so its
                        // rectangle already covers them; without it, the children are walked as
                        // well.
                        return new WalkBehavior()
                        {
                            SkipElement = false,
                            SkipChildren = element.ClipToBounds
                        };
                    }

                    return WalkBehavior.SkipElementHandleChildren;
                }

                // Elements that are neither content nor control types, such as shapes, are not
                // reported, but their children may be.
                if (IsControlType(element) == false)
                {
                    return WalkBehavior.SkipElementHandleChildren;
                }

                return WalkBehavior.HandleElementSkipChildren;
            };
        }

        public static bool HasBackground(UIElement element)
        {
            // Reflection finds any public Background property, whatever type declares it; a type
            // without one counts as having no background.
            var property = element.GetType().GetProperty("Background");
            if (property == null)
            {
                return false;
            }

            var background = property.GetValue(element, null);
            if (background == null)
            {
                return false;
            }

            if (background is SolidColorBrush brush)
            {
                // Both the brush opacity and the color's alpha, on a 0 to 1 scale, must reach the
                // threshold; any non-solid brush counts as a background.
                return brush.Opacity >= OpacityThreshold && brush.Color.ScA >= OpacityThreshold;
            }

            return true;
        }

        private static double CalculateEffectiveOpacity(UIElement element, Dictionary<UIElement, double> effectiveOpacityCache)
        {
            double effectiveOpacity = 1;
            // Multiplies opacities up the ancestor chain and stops at the first ancestor already
            // in the cache, reusing that ancestor's stored value.
            foreach (var ancestor in element.GetAncestors<UIElement>())
            {
                if (effectiveOpacityCache.TryGetValue(ancestor, out var value))
                {
                    effectiveOpacity *= value * ancestor.Opacity;
                    break;
                }
                else
                {
                    effectiveOpacity *= ancestor.Opacity;
                }
            }
            // Dictionary.Add throws on a duplicate key, so one delegate may compute the opacity of
            // each element only once.
            effectiveOpacityCache.Add(element, effectiveOpacity);
            return effectiveOpacity;
        }

        private static bool IsControlType(UIElement element) =>
            element is Control ||
            element is Image ||
            element is MediaElement ||
            element is TextBlock ||
            element is ToolBarTray;

        private static bool IsContentType(UIElement element) =>
            element is InkCanvas ||
            element is Panel ||
            element is Border ||
            element is ItemsControl ||
            element is ContentControl;
    }
}
