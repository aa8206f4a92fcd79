using System.Windows;

namespace SeldaNix.ReactNative.UIComponents.AttachedProperties
{
    /// <summary>
    /// Represents an attached property that overrides
    /// the circle size of radio button fill ellipse styles
    /// </summary>
    public static class RadioButtonCircleSize
    {
        /// <summary>
        ///  Identifies the <see cref="RadioButtonCircleSize"/> 
        ///  dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(int), typeof(RadioButtonCircleSize), new PropertyMetadata(8));

        /// <summary>
        /// Sets value of the <see cref="RadioButtonCircleSize"/> attached property 
        /// to a given element
        /// </summary>
        /// <param name="element">The element to which the  <see cref="RadioButtonCircleSize"/> 
        /// attached property is written</param>
        /// <param name="value">Radio button fill ellipse height and width</param>
        public static void SetValue(DependencyObject element, int value)
        {
            // A null element is ignored. The default circle size of 8 applies wherever the value
            // is unset.
            element?.SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Returns value of the <see cref="RadioButtonCircleSize"/> attached property 
        /// to a given element
        /// </summary>
        /// <param name="element">The element to which the  <see cref="RadioButtonCircleSize"/> 
        /// attached property is written</param>
        public static object GetValue(DependencyObject element)
        {
            // This returns the boxed int, or null for a null element, so callers must cast.
            return element?.GetValue(ValueProperty);
        }
    }
}
