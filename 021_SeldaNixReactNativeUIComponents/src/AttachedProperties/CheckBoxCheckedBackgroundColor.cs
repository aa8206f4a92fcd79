using System.Windows;
using System.Windows.Media;

namespace SeldaNix.ReactNative.UIComponents.AttachedProperties
{
    /// <summary>
    /// Represents an attached property that overrides
    /// the checked background color of the CheckBox styles
    /// </summary>
    public static class CheckBoxCheckedBackgroundColor
    {
        /// <summary>
        ///  Identifies the <see cref="CheckBoxCheckedBackgroundColor"/> 
        ///  dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(Brush), typeof(CheckBoxCheckedBackgroundColor), new PropertyMetadata(Brushes.DeepSkyBlue));

        /// <summary>
        /// Sets value of the <see cref="CheckBoxCheckedBackgroundColor"/> attached property 
        /// to a given element
        /// </summary>
        /// <param name="element">The element to which the  <see cref="CheckBoxCheckedBackgroundColor"/> 
        /// attached property is written</param>
        /// <param name="value">Background color of the checked CheckBox</param>
        public static void SetValue(DependencyObject element, Brush value)
        {
            // A null element is ignored silently. The default brush applies wherever the value is
            // unset.
            element?.SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Returns value of the <see cref="CheckBoxCheckedBackgroundColor"/> attached property 
        /// to a given element
        /// </summary>
        /// <param name="element">The element to which the  <see cref="CheckBoxCheckedBackgroundColor"/> 
        /// attached property is written</param>
        public static object GetValue(DependencyObject element)
        {
            return element?.GetValue(ValueProperty);
        }
    }
}
