/*
 * Resolves a ShowRemoteVideoMode item to a data template found by resource key through the
 * container's resources. Items that are not this enum get a separate empty template.
 */
using System;
using SeldaNix.AppUI.DTOs.Widget;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.AppUI.Selectors
{
    public class WidgetRemoteVideoViewSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element == null)
            {
                return null;
            }

            if (item as ShowRemoteVideoMode? is { } showRemoteVideo)
            {
                switch (showRemoteVideo)
                {
                    case ShowRemoteVideoMode.ShowRemoteVideo:
                        return element.FindResource("RemoteVideoViewTemplate") as DataTemplate;
                    case ShowRemoteVideoMode.NoRemoteVideo:
                        return element.FindResource("NoRemoteVideoViewTemplate") as DataTemplate;
                    case ShowRemoteVideoMode.WeatherPersonModePresenting:
                        return element.FindResource("WeatherPersonModeOneToOnePresentingTemplate") as DataTemplate;
                    // Unlike the layout-mode selector, an enum value with no case throws here
                    // instead of using the empty template.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Only null or non-ShowRemoteVideoMode items reach this fallback.
            return element.FindResource("EmptyRemoteVideoViewTemplate") as DataTemplate;
        }
    }
}
