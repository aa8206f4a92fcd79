/*
 * Chooses among three templates assigned from outside for a WidgetRemoteVideoMode item. Unlike the
 * sibling selectors, it does not check the container.
 */
using SeldaNix.AppUI.DTOs.Widget;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.AppUI.Selectors
{
    public class WidgetRemoteVideoModeSelector : DataTemplateSelector
    {
        public DataTemplate OnVideoModeTemplate { get; set; }
        public DataTemplate SequinModeTemplate { get; set; }
        public DataTemplate EmptyRemoteVideoModeTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item as WidgetRemoteVideoMode? is { } remoteVideoMode)
            {
                switch (remoteVideoMode)
                {
                    case WidgetRemoteVideoMode.OnVideo:
                        return OnVideoModeTemplate;
                    case WidgetRemoteVideoMode.Sequin:
                        return SequinModeTemplate;
                }
            }

            // Null items, other types and unlisted enum values all get the empty template, which
            // is itself null if it was never assigned.
            return EmptyRemoteVideoModeTemplate;
        }
    }
}
