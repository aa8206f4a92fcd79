using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace SeldaNix.MediaClient.WPF.Converters
{
    /// <summary>
    /// Base class for global value converters.  Allows the
    /// converter to be either declared in XAML as a resource or 
    /// referenced inline as an extension.
    /// </summary>
    public abstract class ValueConverterBase<T> : MarkupExtension, IValueConverter where T : class, new()
    {
        /// <summary>
        /// Converts a source value into something suitable for a target.
        /// </summary>
        /// <param name="value">The source value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">An optional parameter.</param>
        /// <param name="culture">The culture info to use for the conversion.</param>
        /// <returns>A converted value.</returns>
        public abstract object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

        /// <summary>
        /// Performs the opposite of <see cref="Convert"/>.
        /// </summary>
        /// <param name="value">The result of a prior <see cref="Convert"/>.</param>
        /// <param name="targetType">The original type of the value.</param>
        /// <param name="parameter">An optional parameter.</param>
        /// <param name="culture">The culture info to use for the conversion.</param>
        /// <returns>The original value.</returns>
        public abstract object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
        
        /// <summary>
        /// Converts a control block in XAML into a value converter.
        /// </summary>
        /// <param name="serviceProvider">A XAML service provider.</param>
        /// <returns>An instance of this converter class.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The extension itself is the converter, so each inline use in markup gets its own
            // instance with no resource lookup. The T constraint is not used here.
            return this;            
        }
    }
}
