/*
 * Lays children out in a single row with one fixed column per child. Each column's width is the
 * constraint height at 16:9, so a 180 px tall strip gets 320 px columns. The definitions are
 * rebuilt on each measure pass, and the base Grid is measured with one tile's size.
 */
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.MediaClient.WPF.Controls {
    public class FilmStripPanel : Grid {
        protected override Size MeasureOverride(Size constraint) {
            if (constraint.Width <= 0) {
                return base.MeasureOverride(new Size(0, constraint.Height));
            }
            if (constraint.Height <= 0) {
                return base.MeasureOverride(new Size(constraint.Width, 0));
            }

            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Center;

            double height = constraint.Height;
            double width = height * 16 / 9;

            RowDefinitions.Clear();
            ColumnDefinitions.Clear();

            int childContent = Children.Count;

            for (int i = 0; i < childContent; i++) {
                var childSpeakerDef = new ColumnDefinition {
                    Width = new GridLength(height * 16 / 9, GridUnitType.Pixel)
                };

                ColumnDefinitions.Add(childSpeakerDef);

                var child = Children[i] as FrameworkElement;

                if (child != null) {
                    child.HorizontalAlignment = HorizontalAlignment.Stretch;
                    child.VerticalAlignment = VerticalAlignment.Stretch;

                    // Clearing any explicit size lets each child stretch to fill its cell.
                    child.Width = double.NaN;
                    child.Height = double.NaN;

                    SetRow(child, 0);
                    SetColumn(child, i);
                    SetRowSpan(child, 1);
                    SetColumnSpan(child, 1);
                }
            }

            return base.MeasureOverride(new Size(width, height));
        }
    }
}
