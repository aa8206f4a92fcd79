/*
 * Picks a top-left or top-right margin for a video-off self view from a bound width, with an
 * optional "true" or "false" parameter choosing right alignment.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SeldaNix.AppUI.Converters
{
    public class VideoMutedMarginConverter : IValueConverter
    {
        /// <summary>
        /// The small margins apply below a rounded width of 90, and the medium ones double each
        /// offset.
        /// </summary>
        private static readonly Thickness SelfViewVideoOffSmallMargin = new Thickness(4, 2, 0, 0);
        private static readonly Thickness SelfViewVideoOffMediumMargin = new Thickness(8, 4, 0, 0);

        private static readonly Thickness SelfViewVideoOffSmallMarginAlignToRight = new Thickness(0, 2, 4, 0);
        private static readonly Thickness SelfViewVideoOffMediumMarginAlignToRight = new Thickness(0, 4, 8, 0);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double width = (double)value;
                bool isAlignedToRight = false;
                if (parameter != null)
                {
                    // Parameter text that isn't a bool, such as "yes", leaves the alignment on the
                    // left.
                    if (!bool.TryParse(parameter.ToString(), out isAlignedToRight))
                    {
                        isAlignedToRight = false;
                    }
                }

                // round the value to remove the decimals
                width = Math.Round(width);

                // After rounding, a width of 89.4 becomes 89 and gets the small margin, while 89.5
                // rounds to 90 and gets the medium one.
                return width < 90 ? 
                    isAlignedToRight ? SelfViewVideoOffSmallMarginAlignToRight : SelfViewVideoOffSmallMargin
                    :
                    isAlignedToRight ? SelfViewVideoOffMediumMarginAlignToRight : SelfViewVideoOffMediumMargin;
            }

            // Non-double values, including null, return null rather than a Thickness.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported, so a two-way binding that writes to its source
            // reaches this throw.
            throw new System.NotImplementedException();
        }
    }
}
