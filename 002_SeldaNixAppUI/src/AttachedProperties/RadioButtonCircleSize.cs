namespace SeldaNix.AppUI.AttachedProperties
{
	using System.Windows;

	/// <summary>
	/// Defines a radio button circle size attached property.
	/// </summary>
	public static class RadioButtonCircleSize
	{
		/// <summary>
		/// The attached property to assign a circle size property.
		/// </summary>
		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.RegisterAttached("Value", typeof(int), typeof(RadioButtonCircleSize), new
				PropertyMetadata(8));

		/// <summary>
		/// Sets the circle size value.
		/// </summary>
		/// <param name="element">The view.</param>
		/// <param name="value">The circle size value.</param>
		public static void SetValue(DependencyObject element, int value)
		{
			// A null element is ignored, so the value is dropped without an error.
			element?.SetValue(ValueProperty, value);
		}

		/// <summary>
		/// Gets the circle size value.
		/// </summary>
		/// <param name="element">The view.</param>
		/// <returns>The radio button circle size value.</returns>
		public static object GetValue(DependencyObject element)
		{
			// Returns the boxed int, which is 8 when never set, or null when element is null;
			// callers must cast it.
			return element?.GetValue(ValueProperty);
		}
	}
}
