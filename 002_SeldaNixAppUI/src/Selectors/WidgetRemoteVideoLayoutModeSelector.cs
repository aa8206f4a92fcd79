/*
 * Maps a WidgetRemoteVideoLayoutMode item to a data template looked up by resource key through the
 * container's resource scope, with an empty-layout template for everything else.
 */
using SeldaNix.AppUI.DTOs.Widget;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.AppUI.Selectors
{
    public class WidgetRemoteVideoLayoutModeSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(container is FrameworkElement element))
            {
                return null;
            }

            // The nullable cast yields null for non-enum items, so they skip the switch.
            if (item as WidgetRemoteVideoLayoutMode? is { } remoteVideoLayoutMode)
            {
                switch (remoteVideoLayoutMode)
                {
                    case WidgetRemoteVideoLayoutMode.VideoCurrentSpeaker:
                        return element.FindResource("ActiveSpeakerRemoteVideoLayoutModeTemplate") as DataTemplate;
                    case WidgetRemoteVideoLayoutMode.VideoContinuousPresence:
                        return element.FindResource("ContinuousPresenceRemoteVideoLayoutModeTemplate") as DataTemplate;
                    case WidgetRemoteVideoLayoutMode.VideoConstantPresence:
                        return element.FindResource("ConstantPresenceRemoteVideoLayoutModeTemplate") as DataTemplate;
                }
            }

            // Null items, other types and enum values without a case all land here. FindResource
            // throws if the key is not found, and "as" gives null if the resource is not a
            // DataTemplate.
            return element.FindResource("EmptyRemoteVideoLayoutModeTemplate") as DataTemplate;
        }
    }
}
