/*
 * Converters that turn a bound size, range and value into the parts of a circular arc in XAML: the
 * start point, the radius, the end point and the large-arc flag. ArcEndPointConverter and
 * LargeArcConverter both read their inputs through LocalEx.ExtractDouble and return
 * Binding.DoNothing if any input is missing, not a double, or infinite. An optional extra input
 * replaces the value with min plus that fraction of the range. The end point is measured clockwise
 * from the top centre, which is the point StartPointConverter returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

// based on WPF XAML Arc component code
namespace SeldaNix.ReactNative.UIComponents.Converters
{
    // ReSharper disable once UnusedMember.Global - used from XAML binding
    public class ArcEndPointConverter : IMultiValueConverter
    {
        /// <summary>
        /// Expected order: values[0] size, values[1] value, values[2] min, values[3] max, and
        /// optionally values[4] a fraction of the range.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var size = values[0].ExtractDouble();
            var max = values[3].ExtractDouble();
            var min = values[2].ExtractDouble();
            var setValue = values[1].ExtractDouble();
            if (LocalEx.AnyNan(new[] { size, max, min, setValue }))
            {
                return Binding.DoNothing;
            }

            if (values.Length == 5)
            {
                var percentage = values[4].ExtractDouble();
                // A fraction of zero or NaN keeps the bound value. For example, with min 0, max
                // 200 and a fraction of 0.25, the value becomes 50.
                if (!double.IsNaN(percentage) && percentage > 0)
                {
                    // The fraction is measured from min across the range.
                    setValue = min + (max - min) * percentage;
                }
            }

            // With min 0, max 100 and value 25, percent is 0.25. When max is not above min, the
            // result is a full circle.
            var percent = max <= min ? 1d : (setValue - min) / (max - min); // a division by zero should also return 360

            // 0.25 of 360 degrees is 90 degrees, which is pi/2 radians.
            var angle = 360 * percent * 0.01745329251994329576923690768489; // conversion to radians (degrees / 180 * 3.1415926535897931)

            var center = new Point(size / 2, size / 2); // Centre of our circle, and the StartPoint
            var r = size / 2;
            var x = Math.Cos(angle) * r; // X-offset from the centre for our ending coordinate
            var y = Math.Sin(angle) * r; // Y-offset from the center for our ending coordinate

            // The cosine offset moves up and the sine offset moves right, so the angle runs
            // clockwise from twelve o'clock. For size 100 and percent 0.25, r is 50 and the end
            // point is (100, 50). At percent 1, the end point lands back on the start point.
            var endPoint = new Point(center.X + y, center.Y - x);

            return endPoint;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    // ReSharper disable once UnusedMember.Global - used from XAML binding
    public class ArcSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            if (value is double d && d > 0)
            {
                // Both arc radii are half the size, so the arc spans the whole control.
                return new Size(d / 2, d / 2);
            }
            return new Point();
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    // ReSharper disable once UnusedMember.Global - used from XAML binding
    public class LargeArcConverter : IMultiValueConverter
    {
        /// <summary>
        /// The input order differs from ArcEndPointConverter: values[0] is the value that is
        /// compared, values[1] is min, values[2] is max, and values[3] is an optional fraction.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var size = values[0].ExtractDouble();
            var max = values[2].ExtractDouble();
            var min = values[1].ExtractDouble();

            if (LocalEx.AnyNan(new[] { size, max, min }))
            {
                return Binding.DoNothing;
            }
            if (values.Length == 4)
            {
                var percentage = values[3].ExtractDouble();
                if (!double.IsNaN(percentage) && percentage > 0)
                {
                    size = min + (max - min) * percentage;
                }
            }

            var val = max <= min ? 1d : (size - min) / (max - min); // a division by zero should also return 360

            // The large-arc flag is needed only past half the range. A fraction of 0.6 gives true;
            // exactly 0.5 gives false.
            return val > 0.5;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    // ReSharper disable once UnusedType.Local
    internal static class LocalEx
    {
        public static double ExtractDouble(this object val)
        {
            // A boxed non-double, such as an int, a string or null, fails the as double? test and
            // becomes NaN. Infinity is mapped to NaN too, so callers need only one NaN check.
            var d = (val as double? ?? double.NaN);
            return double.IsInfinity(d) ? double.NaN : d; // anything infinity is NaN
        }

        public static bool AnyNan(this IEnumerable<double> vals)
        {
            return vals.Any(double.IsNaN);
        }
    }

    // ReSharper disable once UnusedMember.Global - used from XAML binding
    public class RotateTransformCentreConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            if (value == null)
            {
                return Binding.DoNothing;
            }
            // Expects a boxed double; half of it is the rotation centre of the square control.
            return (double)value / 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    // ReSharper disable once UnusedMember.Global - used from XAML binding
    public class StartPointConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            if (value is double d && d > 0)
            {
                // The top centre of the circle, where ArcEndPointConverter's angle 0 also lands.
                return new Point(d / 2, 0);
            }
            return new Point();
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    public class NotZeroConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // Parses the value's text with the current culture. Any non-zero number gives true;
            // text that does not parse gives null.
            if (double.TryParse((value ?? string.Empty).ToString(), out var val))
            {
                return Math.Abs(val) > 0;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
