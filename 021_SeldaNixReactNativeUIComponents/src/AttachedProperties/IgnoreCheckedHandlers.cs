using System.Windows;

namespace SeldaNix.ReactNative.UIComponents.AttachedProperties
{
    /// <summary>
    /// Represents an attached property that marks
    /// whether the checked handlers of an element should be ignored
    /// </summary>
    public static class IgnoreCheckedHandlers
    {
        /// <summary>
        ///  Identifies the <see cref="IgnoreCheckedHandlers"/> 
        ///  dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(bool), typeof(IgnoreCheckedHandlers), new PropertyMetadata(false));

        /// <summary>
        /// Sets value of the <see cref="IgnoreCheckedHandlers"/> attached property 
        /// to a given element
        /// </summary>
        /// <param name="element">The element to which the  <see cref="IgnoreCheckedHandlers"/> 
        /// attached property is written</param>
        /// <param name="value">The flag to if this value should be handled or not</param>
        public static void SetValue(DependencyObject element, bool value)
        {
            // Callers pair true and false around a programmatic change. A null element is ignored.
            element?.SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Returns value of the <see cref="IgnoreCheckedHandlers"/> attached property 
        /// to a given element
        /// </summary>
        /// <param name="element">The element to which the  <see cref="IgnoreCheckedHandlers"/> 
        /// attached property is written</param>
        public static bool GetValue(DependencyObject element)
        {
            // With a null element this unboxes null and throws NullReferenceException rather than
            // returning false.
            return (bool)element?.GetValue(ValueProperty);
        }
    }
}
