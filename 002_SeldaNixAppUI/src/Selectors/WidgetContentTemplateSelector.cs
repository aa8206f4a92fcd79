/*
 * Picks one of three data templates, all assigned from outside, for a widget's content from a
 * WidgetViewMode item. It returns null when the container is not a FrameworkElement.
 */
using System.Windows;
using System.Windows.Controls;
using SeldaNix.AppUI.DTOs.Widget;

namespace SeldaNix.AppUI.Selectors
{
    public class WidgetContentTemplateSelector : DataTemplateSelector
    {
        public DataTemplate VerticallyStackedLayoutTemplate { get; set; }

        public DataTemplate VerticallyStackedLayoutWeatherPersonModeTemplate { get; set; }

        public DataTemplate PictureInPictureLayoutTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(container is FrameworkElement))
            {
                return null;
            }

            if (item is WidgetViewMode)
            {
                switch ((WidgetViewMode)item)
                {
                    // Default shares the picture-in-picture template, so an unset mode renders the
                    // same as PictureInPicture.
                    case WidgetViewMode.Default:
                    case WidgetViewMode.PictureInPicture:
                        return PictureInPictureLayoutTemplate;
                    case WidgetViewMode.VerticallyStacked:
                        return VerticallyStackedLayoutTemplate;
                    case WidgetViewMode.VerticallyStackedWeatherPersonMode:
                        return VerticallyStackedLayoutWeatherPersonModeTemplate;

                    // An enum value with no case here, such as a cast integer, throws instead of
                    // using the fallback below.
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }

            // Null or any non-WidgetViewMode item falls back to the picture-in-picture template
            // rather than throwing.
            return PictureInPictureLayoutTemplate;
        }
    }
}
