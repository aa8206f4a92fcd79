using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// ControlGeometry
    ///     Hold the visualization parameters of a control
    /// </summary>
    internal class ControlGeometry : VisualGeometry
    {
        #region Private Data

        // list of controls, whose instanciation enough to capture, regardless of actual Background property in them 
        private static List<Type> controlTypes = new List<Type>()
        {
            typeof(Control),
            typeof(Image),
            typeof(MediaElement),
            typeof(TextBlock),
            typeof(ToolBarTray),
        };

        // list of controls, whose Background property must be checked prior to capture
        private static List<Type> contentTypes = new List<Type>()
        {
            typeof(InkCanvas),
            typeof(Panel),
            typeof(Border),
            typeof(ItemsControl),
            typeof(ContentControl),
        };
        #endregion  // Private Data

        #region Construction
        /// <summary>
        /// Control
        /// </summary>
        /// <param name="control">Control</param>
        public ControlGeometry(UIElement control)
        {
            // The bound is captured once, at construction. Later moves or resizes need a new
            // instance.
            if (control == null)
            {
                throw new ArgumentNullException(nameof(control), "Control argument is required!");
            }

            this.Control = control;

            Size controlSize = this.Control.RenderSize;
            // An unmeasured control gets an empty RECT, so it clips nothing, yet it still reports
            // itself as visible.
            if (
                double.IsNaN(controlSize.Width) ||
                double.IsNaN(controlSize.Height) ||
                controlSize.IsEmpty
            )
            {
                // On Windows 7, initially, GetSize returns invalid rectangle 
                this.Bound = new RECT();
            }
            else
            {
                // The corners go through the visual-to-screen transform, so scaling or DPI in the
                // tree is applied. A rotation would only give the box spanned by the two corners.
                POINT topLeft =
                    Transform.VisualToScreen(
                        this.Control,
                        new System.Windows.Point(0, 0));
                
                POINT bottomRight =
                    Transform.VisualToScreen(
                        this.Control,
                        new System.Windows.Point(controlSize.Width, controlSize.Height));

                this.Bound = new RECT(topLeft, bottomRight);
            }

            this.IsVisible = true;
        }
        #endregion // Construction

        #region Public Members

        /// <summary>
        /// OpacityThreshold
        ///     20% - just not zero to evade rounding errors
        ///     Anything that less than 20% may be considered as invisible
        /// </summary>
        public static double OpacityThreshold
        {
            get;
            set;
        } = 0.2;

        /// <summary>
        /// Control
        ///     Control
        /// </summary>
        public UIElement Control { get; }
        #endregion // Public Members

        #region Public Methods

        /// <summary>
        /// GetFrontControls
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ControlGeometry> GetFrontControls()
        {
            // Create a list to hold all the found controls
            List<ControlGeometry> controls = new List<ControlGeometry>();

            // Captured by the lambda: the control itself and everything walked before it are
            // skipped, so only elements later in the walk are collected.
            bool found = false;

            // Get the parent window
            Window parentWindow = Control.FindAncestor<Window>();

            // Walk throught the visual control hierarchy
            parentWindow.Walk<UIElement>(
                (UIElement dependencyObject) =>
                {
                    // Skip all controls until the current control is met.
                    // It will return a list of controls in draw order.
                    if (dependencyObject == Control)
                    {
                        found = true;
                        // Returning false skips the tracked control's own children, so its content
                        // is never counted as covering itself.
                        return false;
                    }
                    else if (!found)
                    {
                        return true;
                    }

                    // Elements that are not hit-test visible are passed through but not added.
                    // Their children are still visited.
                    if (!dependencyObject.IsHitTestVisible)
                    {
                        // The control is not visible and does not require further evaluation.
                        // Return true, to continue the walk.
                        return true;
                    }
                    else if (
                        !dependencyObject.IsVisible ||
                        CalculateOpacity(dependencyObject) < OpacityThreshold
                    )
                    {
                        // The control is not 'seen' and does not require further evaluation.
                        // Skip its child controls and continue walking.
                        return false;
                    }

                    // Container types are checked before plain control types, so for example a
                    // ContentControl follows the background rule and not the Control rule.
                    Type controlContentType = contentTypes.Find(x => x.IsAssignableFrom(dependencyObject.GetType()));
                    if (controlContentType != null)
                    {
                        // It's a container control. Check if it has background to be added to the list

                        if (HasBackground(dependencyObject))
                        {
                            // The control has background and it will be added to the list
                            controls.Add(new ControlGeometry(dependencyObject));

                            // Only a clipping container with a background hides its children.
                            // Without ClipToBounds the children may draw outside it, so they are
                            // still walked.
                            if (dependencyObject.ClipToBounds)
                            {
                                // The clip to bounds flag is set. 
                                // Skip its child controls and continue walking
                                return false;
                            }
                        }

                        // The control doesn't have background, therefore it does 
                        // not cover anything and should be ignored
                        return true;
                    }

                    // Check if it's some particular type
                    Type controlType = controlTypes.Find(x => x.IsAssignableFrom(dependencyObject.GetType()));
                    // Leaf types are added whatever their background, and their subtree is not
                    // examined.
                    if (controlType != null)
                    {
                        // It's a known control type that will be added to the list
                        controls.Add(new ControlGeometry(dependencyObject));

                        // Skip its child controls and continue walking
                        return false;
                    }

                    // The current control level is of no interest, but its children
                    // may contain other controls. 
                    // Just continue walking.
                    return true;
                });

            // The result is in walk order, which is drawing order after the tracked control.
            // Elements drawn earlier are not included.
            return controls;
        }

        #endregion // Public Methods

        #region Internal Methods

        /// <summary>
        /// HasBackground
        /// </summary>
        /// <param name="element">UI element</param>
        /// <returns></returns>
        private static bool HasBackground(UIElement element)
        {
            // Get 'Background' property via reflection
            PropertyInfo property = element.GetType().GetProperty("Background");
            if (property == null)
            {
                // No property - no background
                return false;
            }

            // Get the property value
            var backgorund = property.GetValue(element, null);
            // A null Background, such as an unset Panel background, counts as no background.
            if (backgorund == null)
            {
                return false;
            }

            SolidColorBrush color = backgorund as SolidColorBrush;
            // Transparent is compared by reference, so an equal transparent brush created
            // elsewhere passes through to the alpha checks instead.
            if (color != null)
            {
                // Inspect solid color
                return
                    color != Brushes.Transparent &&
                    color.Opacity >= OpacityThreshold &&
                    color.Color.ScA >= OpacityThreshold;
            }
            else
            {
                // All other background types are considered to have background by default, 
                // as it may have visible effects like SVG or Animation.
                return true;
            }
        }

        /// <summary>
        /// CalculateOpacity
        /// </summary>
        /// <param name="element">UI element</param>
        /// <returns>Returns the 'absolute' opacity of the element</returns>
        static private double CalculateOpacity(UIElement element)
        {
            double absoluteOpacity = 1.0;
           
            // The element's own Opacity is multiplied in only if GetAncestors includes the element
            // itself. Example: two ancestors at 0.5 give 0.25, which is above the 0.2 threshold.
            foreach (var ancestor in element.GetAncestors<UIElement>())
            {
                absoluteOpacity *= ancestor.Opacity;
            }

            return absoluteOpacity;
        }

        /// <summary>
        /// CreateRegion
        ///     Create a region structure
        /// </summary>
        /// <returns>Returns the region</returns>
        public override HRGNWrapper CreateRegion()
        {
            // Note: don't use control position, only control size
            return new HRGNWrapper(new RECT(0, 0, this.Bound.GetWidth(), this.Bound.GetHeight()));
        }

        #endregion // Internal Methods

        #region Override Object Methods

        /// <summary>
        /// ToString
        ///     Get visual info string
        /// </summary>
        /// <returns>Returns visual info string</returns>
        public override string ToString()
        {
            // Get tracking ID
            object identificationID = Control.GetValue(AutomationProperties.AutomationIdProperty);

            // Name is used when set, otherwise an empty string. A missing automation ID shows as
            // blank.
            FrameworkElement element = Control as FrameworkElement;
            // Get the control name
            string controlName =
                (element != null) && (element.Name != null) ?
                element.Name :
                string.Empty;

            return $"[{this.Control.GetType().Name} - {controlName} - {identificationID}]";
        }

        #endregion // Override Object Methods
    }
}
