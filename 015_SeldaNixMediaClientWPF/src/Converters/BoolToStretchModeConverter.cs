using System;
using System.Windows.Data;
using System.Windows.Media;

namespace SeldaNix.MediaClient.WPF.Converters
{
    /// <summary>
    ///     Converts a bool type to a WPF Media Stretch Mode.
    /// </summary>
    public class BoolToStretchModeConverter : IValueConverter
    {
        /// <summary>
        ///     Converts a WPF Media Stretch Mode to a bool value, true for any mode other than none
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        ///     A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The direction is reversed from the class summary: the binding source here is a
            // Stretch and the target a bool. Every mode other than None reads as true, and a null
            // or non-Stretch value throws on the unboxing cast.
            return (Stretch) value != Stretch.None;
        }

        /// <summary>
        ///     Converts a bool value back to a WPF media stretch mode, uniform when true and none when false
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        ///     A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Uniform is produced for true, so a source holding Fill or UniformToFill comes
            // back as Uniform after a round trip. A null value throws on the unboxing cast.
            return (bool) value ? Stretch.Uniform : Stretch.None;
        }
    }
}
